/*
 * Presents one technical document attached to a freight order, either wrapping a stored
 * TechnicalDocument or describing a local file that has not been stored yet, and lets the user
 * open the stored copy. ViewFile asks the document service to download the document by its
 * identifier, reporting through a ProgressIndicator that exists only while a download runs, and
 * then hands the resulting path to Process.Start. The progress indicator is released either by its
 * own ProgressComplete event or by the finally block of ViewFile, whichever comes first. Cleanup
 * releases the progress indicator, the thumbnail and the cached command before the base cleanup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;




namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class FreightOrderDocumentViewModel : TechnicalDocumentViewModel
    {

        #region Instance Variables

        private readonly string _fileName;
        private readonly string _shortFilename;

        private BaseImageViewModel _thumbnail;
        private ProgressIndicator _progress;
        /// <summary>
        /// Set to Completed when wrapping a stored entity; the file-based constructor leaves it at
        /// the enum default.
        /// </summary>
        private UploadStates _uploadState;

        #endregion Instance Variables

        #region Properties

        public string FileName
        {
            get { return _fileName; }
        }

        public string ShortFileName
        {
            get { return _shortFilename; }
        }
              
        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            // Set raises PropertyChanged, so replacing or clearing the indicator updates any bound
            // progress display.
            set { Set(() => Progress, ref _progress, value); }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set { Set(() => UploadState, ref _uploadState, value); }
        }

        #endregion Properties

        #region  Commands

        private RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFileDownload, CanViewFile)); }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Wraps a document that already exists in storage, so its upload is treated as finished.
        /// </summary>
        public FreightOrderDocumentViewModel(INavigationContext navigationContext, TechnicalDocument entity)
            : base(entity, navigationContext, true)
        {
            _uploadState = UploadStates.Completed;
        }

        /// <summary>
        /// Describes a local file for the given order; the title defaults to the file name without
        /// its extension, for example "Report" for "C:\\Docs\\Report.pdf".
        /// </summary>
        public FreightOrderDocumentViewModel(INavigationContext navigationContext, string accountingCompanyId, string orderNumber, string fileName)
            : base(navigationContext, false)
        {
            _fileName = fileName;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);

            // _fileName must be assigned before this line, because LoadThumbnail reads FileName
            // and returns null when it is blank.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());

            AccountingCompanyIdentifier = accountingCompanyId;
            OrderNumber = orderNumber;

            Title = _shortFilename;
            Comment = "";
            CreatedOn = DateTime.Now;


            // FileName, ShortFileName and Thumbnail have no setters, so change notifications are
            // raised here by hand after their fields are filled.
            RaisePropertyChanged(() => FileName);
            RaisePropertyChanged(() => ShortFileName);
            RaisePropertyChanged(() => Thumbnail);
        }

        public FreightOrderDocumentViewModel()
        {
            if (IsInDesignMode)
            {
                _fileName = "C:\\Back Up\\Test File Name.txt";

                Entity = new TechnicalDocument
                    {
                        Title = "Test File Name",
                        Comment = "Testing Comment"
                    };
            }
        }

        #endregion Constructors

        #region Thumbnail

        private async Task<object> LoadThumbnail()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }

            return null;
        }

        #endregion Thumbnail

        #region View Command

        /// <summary>
        /// Only a document with a non-blank DocumentIdentifier can be downloaded, so a file that
        /// has not yet been stored cannot be viewed.
        /// </summary>
        public bool CanViewFile()
        {
            return Entity != null && !string.IsNullOrWhiteSpace(Entity.DocumentIdentifier);
        }

        public void ViewFileDownload()
        {
            // Starts ViewFile without awaiting it, so the command handler returns at once while
            // the download continues.
            var _ = ViewFile();
        }

        public async Task ViewFile()
        {
            // Checked again because ViewFile is public and can be called directly, not only
            // through the command.
            if (CanViewFile())
            {
                // The IsInDesignMode busy counter and the progress indicator are both released at
                // the end of this block, whether the view succeeds, is cancelled or fails.
                AddIsBusy();
                try
                {
                    CreateProgess();

                    // Releases any earlier token before a new one is created, so a repeated view
                    // request gets its own token.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    string documentPath = null;

                    try
                    {
                        // A cancelled download leaves documentPath null, so nothing is opened and
                        // no error is shown.
                        documentPath = await VMService.DataService.DocumentService.GetTechnicalDocument(Entity.DocumentIdentifier, Progress, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        if (File.Exists(documentPath))
                        {
                            Process.Start(documentPath);
                        }
                        else
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. File does not exist.");
                    }

                }
                finally
                {
                    CleanupProgess();

                    RemoveIsBusy();
                }

            }
        }

        #endregion View Command

        #region Progress Indicator

        private void CreateProgess()
        {
            // Reuses an existing indicator rather than stacking a second subscription.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing before clearing makes a second call a no-op, so cleanup can come
                // from both the completion event and the finally block.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }

        }

        #endregion Progress Indicator

        #region Cleanup

        private void CleanupThumbnail()
        {
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                _thumbnail = null;
            }
        }

        public override void Cleanup()
        {
            CleanupProgess();
            CleanupThumbnail();

            _viewFileCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
