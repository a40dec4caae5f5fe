/*
 * A preview dialog over a set of picked files. The base attachment view model receives the
 * request's file list, its count limit and the current file count, and turns file names into
 * DocumentSourceViewModel items through OnItemCreation. CanAdd checks the current items against
 * the request's count and total-size limits. Choosing a document fills FilePath, SelectedFile and
 * DocumentSize in that order, and a change of SelectedFile refreshes command states. Save either
 * runs the close-after-save action or falls back to the base save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Preview dialog for attachments that enforces the request's file count and total size limits
    /// on adding.
    /// </summary>
    public class DocumentPreviewAttachmentViewModel : BaseAttachmentViewModel
    {
        #region Private variables
        /// <summary>
        /// Kept for the limits read in CanAdd; once Cleanup clears it, CanAdd always returns true.
        /// </summary>
        private DocumentPreviewRequest _requestParameter;
        private double _documentSize;
        private string _documentName;
        private IDocumentUpload _selectedDocument;
        private FileInfo _selectedFile;
        private string _filePath;

        #endregion

        #region Public properties
        public double DocumentSize
        {
            get
            {
                return _documentSize;
            }
            set
            {
                Set(() => DocumentSize, ref _documentSize, value);
            }
        }

        public string DocumentName
        {
            get
            {
                return _documentName;
            }
            set
            {
                Set(() => DocumentName, ref _documentName, value);
            }
        }

        public IDocumentUpload SelectedDocument
        {
            get
            {
                return _selectedDocument;
            }
            set
            {
                // OnSelectedItemChanged runs only when Set reports a real change, so choosing the
                // same document again does not read the file again.
                if (Set(() => SelectedDocument, ref _selectedDocument, value))
                {
                    OnSelectedItemChanged();
                }
            }
        }

        public FileInfo SelectedFile
        {
            get
            {
                return _selectedFile;
            }
            set
            {
                // Commands are refreshed only when a different file is set, including when the
                // selection is cleared.
                if (Set(() => SelectedFile, ref _selectedFile, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                Set(() => FilePath, ref _filePath, value);
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// When no count limit is given, the base receives 0, and a null file list counts as 0
        /// files.
        /// </summary>
        public DocumentPreviewAttachmentViewModel(INavigationContext context, DocumentPreviewRequest requestParamater, Action CloseOnCancelAction, Action CloseOnSaveAction)
            : base(context, CloseOnCancelAction, CloseOnSaveAction, requestParamater.Files, requestParamater, requestParamater.MaxUploadFileCountAllowed.GetValueOrDefault(), requestParamater.Files != null ? requestParamater.Files.Count : 0)
        {
            _requestParameter = requestParamater;
        }

        #region Overrides
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // A null list gives an empty collection rather than an error.
            if (files == null)
            {
                files = new List<string>();
            }
            return new SpecialisedObservableCollection<DocumentSourceViewModel>(NavigationContext, files.Select(fileName => new DocumentSourceViewModel(NavigationContext, fileName)));
        }

        /// <summary>
        /// Adding is refused once the count limit is reached, or once the files already chosen
        /// total at least the size limit in megabytes, e.g. 4 files of 2.5 MB against a 10 MB limit
        /// refuses further files.
        /// </summary>
        protected override bool CanAdd()
        {
            if (Items != null && _requestParameter != null)
            {
                // The count limit applies only when set, e.g. a limit of 5 with 5 items refuses a
                // sixth.
                if (_requestParameter.MaxUploadFileCountAllowed.HasValue && _requestParameter.MaxUploadFileCountAllowed.GetValueOrDefault() <= Items.Count())
                {
                    return false;
                }

                if (_requestParameter.MaxTotalFileSizeAllowed.HasValue)
                {
                    double fileSize = 0;
                    Items.ToList().ForEach(file =>
                    {
                        // Reads each file from disk on every check, so a file moved or deleted
                        // after being picked makes FileInfo.Length throw.
                        var fileInfo = new FileInfo(file.FileName);
                        // Bytes divided twice by 1024 give megabytes, e.g. 2621440 bytes adds 2.5.
                        fileSize += (fileInfo.Length / (double)1024 / 1024);
                    });

                    // The comparison is strict, so a total exactly equal to the limit also refuses
                    // further files.
                    return fileSize < _requestParameter.MaxTotalFileSizeAllowed;
                }
            }
            // With no items or no request, adding is allowed.
            return true;
        }
        protected override void Save()
        {
            // When a close-after-save action is given it replaces the base save entirely.
            if (CloseAfterSaveAction != null)
            {
                CloseAfterSaveAction();
            }
            else
            {
                base.Save();
            }
        }
        #endregion

        private void OnSelectedItemChanged()
        {
            // A null selection leaves FilePath, SelectedFile and DocumentSize at their previous
            // values.
            if (SelectedDocument != null)
            {
                FilePath = SelectedDocument.FileName;
                // Setting SelectedFile refreshes commands before DocumentSize is updated.
                SelectedFile = new FileInfo(SelectedDocument.FileName);
                // Size in megabytes, e.g. 3145728 bytes gives 3.0.
                DocumentSize = SelectedFile.Length / (double)1024 / 1024;
            }
        }

        #region Cleanup

        public override void Cleanup()
        {
            // Fields are cleared directly rather than through the setters, so no change
            // notifications or command refresh are raised.
            _requestParameter = null;
            _selectedDocument = null;
            _selectedFile = null;
            base.Cleanup();
        }
        #endregion 
                
        #endregion        
    }
}
