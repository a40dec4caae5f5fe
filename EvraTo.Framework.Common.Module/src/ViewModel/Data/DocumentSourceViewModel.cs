/*
 * Wraps a local file path for display before it is uploaded. The constructor stores the path,
 * derives its bare name, and starts an asynchronous thumbnail load through the thumbnail service,
 * handing the pending task to an image view model. Progress and UploadState are change-notifying
 * properties that outside code sets while the upload runs. Cleanup releases the progress and the
 * thumbnail, then calls the base cleanup.
 */
using System;
using System.IO;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// A document view model that represents a file that has not yet been uploaded to the document repository, it is a GUI representation
    /// of a file on the local machine.
    /// </summary>
    public class DocumentSourceViewModel : BaseViewModel, IDocumentUpload
    {
        private readonly string _fileName;
        private readonly string _shortFileName;

        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        private BaseImageViewModel _thumbnail;

        public string FileName { get { return _fileName; } }
        public string ShortFileName { get { return _shortFileName; } }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set
            {
                Set(() => UploadState, ref _uploadState, value);
            }
        }

        /// <summary>
        /// The thumbnail for display in the GUI of the uploaded file
        /// </summary>
        public BaseImageViewModel Thumbnail { get { return _thumbnail; } }

        public DocumentSourceViewModel(INavigationContext navigationContext, string fileName) : base(navigationContext)
        {
            _fileName = fileName;
            // Drops both the directory and the extension, so "C:\docs\report.pdf" becomes
            // "report".
            _shortFileName = Path.GetFileNameWithoutExtension(fileName);
            // LoadThumbnail reads FileName, so _fileName must be assigned first. Its task is
            // passed along without being awaited, so the constructor returns before the thumbnail
            // is read.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());

            // These three properties have no setters, so a notification is raised here once all of
            // them hold their values.
            RaisePropertyChanged(() => FileName);
            RaisePropertyChanged(() => ShortFileName);
            RaisePropertyChanged(() => Thumbnail);
        }

        private async Task<object> LoadThumbnail()
        {
            // A null or blank path yields a null thumbnail and never calls the service.
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }

            return null;
        }

        public async Task Save()
        {
        }

        public override void Cleanup()
        {
            _progress = null;

            // The field is nulled after cleanup, so a second Cleanup call skips this block.
            if (_thumbnail != null)
            {
                _thumbnail.Cleanup();
                _thumbnail = null;
            }

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
