/*
 * Drives a dialog for adding or editing attachments. RefreshAsync takes a dictionary of file names
 * and an edit flag, loads the allowed extensions once to build a file-dialog filter string, and
 * then either wraps one existing document for editing or builds one document view model per
 * accepted file. AddFile validates the selected document, marks it uploaded and sends it through
 * the default Messenger under "AddDocument". It then moves the selection forward and closes the
 * dialog once every document is uploaded, while EditFile sends under "UpdateDocument". A
 * "DeleteDocument" message registered in the constructor removes documents, and Cleanup
 * unregisters it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using UploadStates = EvraTo.Framework.Common.Model.UploadStates;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class SupportingDocumentNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Cached extension list, fetched only while null or empty, so later refreshes reuse the
        /// first non-empty result.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        /// <summary>
        /// Filter string built by GetAllowedExtension and passed to CanUploadFiles, for example
        /// "PDF|*.pdf|Word|*.docx|All Files|*.pdf;*.docx".
        /// </summary>
        private string _fileFilters;

        private SpecialisedObservableCollection<SupportingDocumentViewModel> _documents;
        public SpecialisedObservableCollection<SupportingDocumentViewModel> Documents
        {
            get { return _documents; }
            set { Set(() => Documents, ref _documents, value); }
        }

        private SupportingDocumentViewModel _selectedDocument;
        public SupportingDocumentViewModel SelectedDocument
        {
            get { return _selectedDocument; }
            set
            {
                // Set returns true only when the value actually changes, so commands are
                // re-evaluated only on a real change of selection, which both command predicates
                // depend on.
                if (Set(() => SelectedDocument, ref _selectedDocument, value))
                    RaiseCommandChanges();
            }
        }

        private bool _isAdding;
        public bool IsAdding
        {
            get { return _isAdding; }
            set { Set(() => IsAdding, ref _isAdding, value); }
        }

        public SupportingDocumentNavigationViewModel() : base("Add Attachments", "Add Attachments", null)
        {
            // Design-time sample data only; at runtime Documents stays null until RefreshAsync
            // fills it.
            if (IsInDesignMode)
            {
                Documents = new SpecialisedObservableCollection<SupportingDocumentViewModel>();
                Documents.Add(new SupportingDocumentViewModel());

                SelectedDocument = Documents.FirstOrDefault();
                SelectedDocument.DocumentTitle = "Main Generator";
                SelectedDocument.Comment = "Test Main Generator";
            }

            // Cleanup unregisters with the same message type, token and handler.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this,
                "DeleteDocument", DocumentDeleted);
        }

        private RelayCommand _addFileCommand;
        public RelayCommand AddFileCommand
        {
            get
            {
                // Created lazily on first access and cached; Cleanup nulls the field, so a later
                // access builds a new command.
                return _addFileCommand ?? (_addFileCommand =
                    new RelayCommand(AddFile, CanAddFile));
            }
        }

        private RelayCommand _editFileCommand;
        public RelayCommand EditFileCommand
        {
            get
            {
                return _editFileCommand ?? (_editFileCommand =
                    new RelayCommand(EditFile, CanEditFile));
            }
        }

        public override void RaiseCommandChanges()
        {
            // Reading the properties creates the commands if they do not exist yet, so these
            // checks never see null.
            if (AddFileCommand != null)
                AddFileCommand.RaiseCanExecuteChanged();

            if (EditFileCommand != null)
                EditFileCommand.RaiseCanExecuteChanged();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not a Dictionary<string, object> makes the method do nothing;
            // a dictionary missing either key throws KeyNotFoundException from the indexer.
            var param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                var files = (IEnumerable<string>) param["FilesToUpload"];
                var isEditMode = (bool) param["IsEditMode"];
                // Runs before both branches because the add branch needs _fileFilters and the
                // extension details to filter files.
                await GetAllowedExtension(CancellationToken.None);
                if (isEditMode)
                {
                    Title = "EditAttachments";
                    IsAdding = false;
                    // In edit mode the first entry is the title and the last is the comment, so
                    // ["Pump manual", "Checked"] gives Title "Pump manual" and Comment "Checked",
                    // and a single entry serves as both. UploadState is Uploaded so that EditFile
                    // accepts this document.
                    SelectedDocument = new SupportingDocumentViewModel()
                    {
                        Entity = new TechnicalDocumentEntityDetail() {Title = files.FirstOrDefault()},
                        Comment = string.IsNullOrWhiteSpace(files.LastOrDefault())
                            ? string.Empty
                            : files.LastOrDefault().ToString(),
                        UploadState = UploadStates.Uploaded
                    };
                }
                else {
                    // If no file passes the extension check, the dialog closes without showing
                    // anything.
                    var validFiles = SupportingDocumentViewModel.CanUploadFiles(files.ToArray(), _fileFilters, _cloudEntityExtensionDetails);
                    if (validFiles != null && validFiles.Any())
                    {
                        IsAdding = true;
                        // Old documents are cleaned up before the new collection replaces them.
                        CleanupDocuments();
                        ReleaseCurrentCancelationToken();

                        var token = CreateCurrentCancelationToken();

                        if (files != null)
                        {
                            // One view model is created for every entry that CanUploadFiles
                            // accepted.
                            Documents = new SpecialisedObservableCollection<SupportingDocumentViewModel>(this.NavigationContext, validFiles.Select(x => new SupportingDocumentViewModel(NavigationContext, null, null, x, ID, null)));
                            // Starting with the first document gives AddFile and its commands a
                            // selection to work on.
                            SelectedDocument = Documents.FirstOrDefault();
                        }
                    }
                    else
                    {
                        CloseAfterSave();
                    }
                }

                RaiseCommandChanges();
            }
        }

        public override bool CanClose()
        {
            // Closing is blocked while this view model or the selected document is busy.
            return !IsBusy &&
                   (SelectedDocument == null || !SelectedDocument.IsBusy);
        }

        private void EditFile()
        {
            // Only documents already marked Uploaded are sent, and the dialog closes after the
            // update message.
            if (SelectedDocument.UploadState == UploadStates.Uploaded && SelectedDocument != null)
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                    new EntityChangedMessage<SupportingDocumentViewModel>(SelectedDocument, ChangeTypes.Modified, NavigationContext != null ? NavigationContext.ID : string.Empty),
                    "UpdateDocument");

                CloseAfterSave();
            }

        }
        private bool CanEditFile()
        {
            // Edit is offered only after the selected document has changed.
            return SelectedDocument != null && SelectedDocument.IsDirty;
        }

        private bool CanAddFile()
        {
            return SelectedDocument != null;
        }

        private void AddFile()
        {
            // A document already marked Uploaded is skipped, so adding it again sends no second
            // message.
            if (SelectedDocument.Validate() && SelectedDocument.UploadState != UploadStates.Uploaded && Documents != null)
            {
                //mark the file as availble for upload
                SelectedDocument.UploadState = UploadStates.Uploaded;
                SelectedDocument.Entity.Title = SelectedDocument.DocumentTitle;

                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                    new EntityChangedMessage<SupportingDocumentViewModel>(SelectedDocument, ChangeTypes.Modified, NavigationContext != null ? NavigationContext.ID : string.Empty),
                    "AddDocument");

                // The selection moves to the next document, or stays on the last one: with three
                // documents, adding index 1 selects index 2, and adding index 2 keeps index 2.
                int indexLastDocument = Documents.IndexOf(SelectedDocument);

                SelectedDocument = Documents.Count - 1 == indexLastDocument ? Documents[indexLastDocument] : Documents[indexLastDocument + 1];

                // The dialog closes only when every document in the collection has been added.
                if (Documents.All(x => x.UploadState == UploadStates.Uploaded))
                {
                    CloseAfterSave();
                }

                RaiseCommandChanges();
            }
        }

        #region Messengers
        private void DocumentDeleted(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            if (Documents != null)
            {
                // Removes the document carried by the message only if this collection holds it.
                if (Documents.Contains(selectedDocument.Entity)) Documents.Remove(selectedDocument.Entity);
            }
        }
        #endregion

        private async Task GetAllowedExtension(CancellationToken token)
        {
            // Cancellation is swallowed so the filters are still built from any list already
            // cached.
            try
            {
                if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any())
                {
                    _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000013", null, token);

                }
            }
            catch (OperationCanceledException)
            {


            }

            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                string fileFilters = null;
                List<string> allFileFilters = new List<string>();
                foreach (var extensionDetail in _cloudEntityExtensionDetails)
                {
                    allFileFilters.Add("*" + extensionDetail.DetExtension);
                    // Each detail adds a "Name|*ext|" pair; the trailing pipe is trimmed
                    // afterwards.
                    fileFilters += extensionDetail.DetName + "|*" + extensionDetail.DetExtension + "|";
                }
                fileFilters = fileFilters.Trim('|');

                if (allFileFilters != null && allFileFilters.Any())
                {
                    // Adds a combined entry listing every extension separated by semicolons, for
                    // example "|All Files|*.pdf;*.docx".
                    fileFilters += "|All Files|" + string.Join(";", allFileFilters);
                }
                _fileFilters = fileFilters;
            }

        }


        /// <summary>
        /// Disposes the current items and the selection so that RefreshAsync can build a fresh set;
        /// the property setters raise change notifications.
        /// </summary>
        private void CleanupDocuments()
        {
            if (Documents != null)
            {
                Documents.CleanupItems();
                Documents.Cleanup();
                Documents.Clear();
                Documents = null;
            }


            if (SelectedDocument != null)
            {
                SelectedDocument.Cleanup();
                SelectedDocument = null;
            }
        }

        /// <summary>
        /// Works on the backing fields so teardown raises no property notifications and skips the
        /// SelectedDocument setter's RaiseCommandChanges; the command fields are nulled so any
        /// later access rebuilds them.
        /// </summary>
        public override void Cleanup()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this,
                "DeleteDocument", DocumentDeleted);

            if (_documents != null)
            {
                _documents.CleanupItems();
                _documents.Cleanup();
                _documents.Clear();
                _documents = null;
            }
            if (_selectedDocument != null)
            {
                _selectedDocument.Cleanup();
                _selectedDocument = null;
            }
            _addFileCommand = null;
            _editFileCommand = null;
            base.Cleanup();
        }
    }
}
