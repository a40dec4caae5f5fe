/*
 * Wraps one document attachment as a bindable view model, built either from an existing cloud
 * search result or from a local file path. It exposes view, add, save and delete commands whose
 * enabled state follows the entity, the title and the upload state. Adding and deleting don't
 * touch storage here: they broadcast EntityChangedMessage notifications under the "AddDocument"
 * and "DeleteDocument" tokens, and delete asks for confirmation first. Static helpers build a
 * multi-select open-file dialog setup and screen chosen files by extension and size, reporting
 * every reject in one warning. A progress indicator is created during a save and torn down when it
 * completes or on cleanup.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using CommonServiceLocator;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    [Obsolete]
    public class AttachmentWrapper : CloudDocumentSearchResponseViewModel, IDocumentUpload
    {
        public Action SaveExecuted;
        /// <summary>
        /// Read only by SaveExecute, whose progress and busy steps run only when this equals
        /// ChangeTypes.Added.
        /// </summary>
        private ChangeTypes _changeType;

        /// <summary>
        /// Set only by the file-path constructor, as the path's file name without extension; the
        /// other constructors leave it null.
        /// </summary>
        public string ShortFileName { get { return _shortFilename; } }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set { Set(() => UploadState, ref _uploadState, value); }
        }

        /// <summary>
        /// Trimmed view of the entity's description; AddFile writes the edited title into that
        /// description.
        /// </summary>
        public string DocDescription { get { return Entity.DocumentDescription.Trim(); } }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        public string DocumentTitle
        {
            get { return _documentTitle; }
            set
            {
                // Set returns true only for a changed value, so repeated assignments neither mark
                // the item dirty nor re-query the commands; the re-query lets AddFileCommand
                // enable once the title is non-blank.
                if (Set(() => DocumentTitle, ref _documentTitle, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private readonly string _shortFilename;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        private bool _isSelected = false;
        private string _documentTitle;
        /// <summary>
        /// Backing fields for the commands below, each created on first access to its property and
        /// reused afterwards.
        /// </summary>
        private RelayCommand _viewFileCommand;
        private RelayCommand _saveFileCommand;
        private RelayCommand _addFileCommand;
        private RelayCommand _deleteFileCommand;
        public RelayCommand ViewFileCommand
        {
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewAttachedFile, CanViewFile)); }
        }
        public RelayCommand SaveFileCommand
        {
            get { return _saveFileCommand ?? (_saveFileCommand = new RelayCommand(SaveFile, CanSaveFile)); }
        }
        public RelayCommand AddFileCommand
        {
            get { return _addFileCommand ?? (_addFileCommand = new RelayCommand(AddFile, CanAddFile)); }
        }
        public RelayCommand DeleteFileCommand
        {
            get { return _deleteFileCommand ?? (_deleteFileCommand = new RelayCommand(DeleteFile, CanDeleteFile)); }
        }

        /// <summary>
        /// Wraps an existing search result: the base receives its entity, Index stores the caller's
        /// position count, and the thumbnail and file name are copied across so the item displays
        /// without reloading.
        /// </summary>
        public AttachmentWrapper(INavigationContext navigationContext, CloudDocumentSearchResponseViewModel entity, int count)
            : base(entity.Entity, navigationContext)
        {
            Index = count;
            if (entity != null)
            {
                Thumbnail = entity.Thumbnail;
                FileName = entity.FileName;
            }
        }

        public AttachmentWrapper(INavigationContext NavigationContext, string vesselId, string fileName) : base(NavigationContext)
        {
            // FileName must be assigned before the thumbnail is built, because LoadThumbnail reads
            // it to choose the file to render.
            FileName = fileName;

            // The thumbnail task is started here and handed to the image view model unawaited, so
            // the constructor can return before the image is ready.
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            VesselId = vesselId;
            DocumentDescription = _shortFilename;
            // The title is written to the field rather than the property, so building the item
            // does not run AddIsDirty; the change notification is raised by hand instead.
            _documentTitle = _shortFilename;
            RaisePropertyChanged(() => DocumentTitle);
            AddValidationRules();
        }

        /// <summary>
        /// Parameterless constructor using a design-time navigation context; file, title and
        /// thumbnail stay unset.
        /// </summary>
        public AttachmentWrapper()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Refreshes enabled state for the add, view and delete commands; SaveFileCommand is
        /// refreshed separately at the end of SaveExecute.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (AddFileCommand != null)
            {
                AddFileCommand.RaiseCanExecuteChanged();
            }
            if (ViewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }
            if (DeleteFileCommand != null)
            {
                DeleteFileCommand.RaiseCanExecuteChanged();
            }
        }

        private void AddValidationRules()
        {
            // The rule returns an empty string as its no-error result and the missing-description
            // message when the title is null, empty or whitespace.
            AddPropertyValidation(() => DocumentTitle, () => string.IsNullOrWhiteSpace(DocumentTitle) ? "Description is missing." : string.Empty);
        }

        private async Task<object> LoadThumbnail()
        {
            // Without a file name the thumbnail service is not called and the task yields null.
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }
            return null;
        }

        public bool CanViewFile()
        {
            return Entity != null;
        }
        private bool CanAddFile()
        {
            // Adding needs an entity and a non-blank title, the same title condition the
            // validation rule checks.
            return Entity != null && !string.IsNullOrWhiteSpace(DocumentTitle);
        }
        private void AddFile()
        {
            // The edited title becomes the entity's description before anything is broadcast, so
            // listeners receive the updated text.
            Entity.DocumentDescription = DocumentTitle;
            // The state guard makes repeat executions harmless: only the first switch to
            // UploadedLocally sends the message and refreshes the commands.
            if (_uploadState != UploadStates.UploadedLocally)
            {
                _uploadState = UploadStates.UploadedLocally;
                RaisePropertyChanged(() => UploadState);
                // Listeners on the "AddDocument" token receive this wrapper together with the
                // navigation context ID, or an empty string when there is no context.
                Messenger.Default.Send(new EntityChangedMessage<AttachmentWrapper>(this, ChangeTypes.Deleted, NavigationContext != null ? NavigationContext.ID : string.Empty), "AddDocument");
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// A cloud identifier takes precedence and the document is shown through the inherited
        /// ViewFile; otherwise an existing local file is opened with the system's default handler
        /// through Process.Start. When neither applies nothing happens.
        /// </summary>
        public async void ViewAttachedFile()
        {
            if (CanViewFile())
            {
                if (!string.IsNullOrWhiteSpace(CloudDocumentIdentifier))
                {
                    await ViewFile();
                }
                else if (!string.IsNullOrWhiteSpace(FileName) && File.Exists(FileName))
                {
                    System.Diagnostics.Process.Start(FileName);
                }
            }
        }
        private bool CanSaveFile()
        {
            // Saving is allowed only for a wrapper with a file name whose upload state is still
            // UploadStates.None.
            return !string.IsNullOrWhiteSpace(FileName) && UploadState == UploadStates.None;
        }
        private void SaveFile()
        {
            // Validate runs first so a blank title surfaces its validation message, and the save
            // condition is checked again at execution time.
            if (Validate() && CanSaveFile())
            {
                SaveExecute();
            }
        }
        private async void SaveExecute()
        {
            // The progress indicator and busy flag are set, then cleared in the finally block,
            // which also re-queries SaveFileCommand whether or not a cancellation exception was
            // caught.
            if (_changeType == ChangeTypes.Added)
            {
                var token = CreateCurrentCancelationToken();
                try
                {
                    CreateProgess();
                    AddIsBusy();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    CleanupProgess();
                    RemoveIsBusy();
                    SaveFileCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool CanDeleteFile()
        {
            // Deletion requires an entity whose description is not blank.
            return Entity != null && !string.IsNullOrWhiteSpace(Entity.DocumentDescription);
        }

        public void DeleteFile()
        {
            // Nothing is removed here; the work happens in the confirmation callback.
            VMService.DialogService.Confirm("Are you sure you want to delete selected document?", DeleteConfirmation);
        }

        private void DeleteConfirmation(bool? isConfirm)
        {
            // The dialog result is a nullable bool, and only an explicit true proceeds; false or
            // null leave the item untouched.
            if (isConfirm.HasValue && isConfirm.Value)
            {
                // Same message shape as AddFile, sent on the "DeleteDocument" token.
                Messenger.Default.Send(new EntityChangedMessage<AttachmentWrapper>(this, ChangeTypes.Deleted, NavigationContext != null ? NavigationContext.ID : string.Empty), "DeleteDocument");
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Builds open-file dialog settings with multi-select on; the filter string alternates
        /// display names and patterns separated by '|'.
        /// </summary>
        public static FileDialogParameters GetDialogParameters(string filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png")
        {
            var parameters = new FileDialogParameters(true)
            {
                Filter = filter,
                Title = "Open",
                Multiselect = true
            };
            // Halving the segment count gives the number of name/pattern pairs: the default filter
            // has 26 segments, so the index is 13, its final "All Files" pair when counting from
            // one.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;
            return parameters;
        }

        /// <summary>
        /// Screens candidate files against the filter and a size limit and returns only those that
        /// pass; all rejection reasons are gathered into one string and shown once as a warning.
        /// </summary>
        public static List<string> CanUploadFiles(string[] fileNames, string filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png")
        {
            var parameters = GetDialogParameters(filter);
            parameters.FileNames = fileNames;
            string errors = string.Empty;
            List<string> files = new List<string>();

            foreach (var fileName in fileNames)
            {
                bool validFile = true;
                parameters.FileName = fileName;
                // A file fails the type check if it has no extension or if
                // ValidateSelectedFileForExtension rejects it; that call reads the FileName
                // assigned just above.
                if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)) || !parameters.ValidateSelectedFileForExtension())
                {
                    errors += string.Format("File {0} is not a acceptable type!", fileName) + Environment.NewLine;
                    validFile = false;
                }
                // The size check runs for any file with an extension, even one already rejected by
                // type, so a file can collect both messages; files without an extension are never
                // opened with FileInfo.
                if (!string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)))
                {
                    // Bytes divided by 1,048,576 (1024 × 1024) give megabytes: 15,728,640 bytes
                    // gives 15 and is rejected, while 10,485,760 bytes gives exactly 10 and passes
                    // because the test is strictly greater.
                    var downloadedSizeInMb = new FileInfo(fileName).Length / 1048576d;
                    if (downloadedSizeInMb > 10)
                    {
                        errors += string.Format("File {0} is greater than 10 MB!", fileName) + Environment.NewLine;
                        validFile = false;
                    }
                    else if (downloadedSizeInMb <= 0)
                    {
                        // Only an empty file reaches zero here, since any positive length yields a
                        // positive quotient.
                        errors += string.Format("File {0} is a 0 byte file!", fileName) + Environment.NewLine;
                        validFile = false;
                    }
                }
                if (validFile)
                {
                    files.Add(fileName);
                }
            }
            if (!string.IsNullOrWhiteSpace(errors))
            {
                // The dialog service is resolved through the service locator because this static
                // method has no instance VMService.
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Warning, errors.Trim());
            }
            return files;
        }

        private void CreateProgess()
        {
            // Only one indicator exists at a time; an existing one is kept.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // Completion calls CleanupProgess, so the indicator is released as soon as it
                // reports done.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing before dropping the reference stops the indicator's event from
                // keeping a reference to this wrapper.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        public override void Cleanup()
        {
            CleanupProgess();
            if (_viewFileCommand != null)
            {
                _viewFileCommand = null;
            }
        }

        #region IDocumentUpload
        /// <summary>
        /// Explicit interface members forward to the inherited FileName and Save.
        /// </summary>
        string IDocumentUpload.FileName { get { return FileName; } }

        Task IDocumentUpload.Save()
        {
            return Save();
        }
        #endregion
    }
}
