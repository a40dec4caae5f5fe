/*
 * A dialog view model that gathers documents to attach to an invoice, from a file picker or by
 * drag and drop, and hands the list back to its opener. Refresh must run first: it creates
 * DocumentList, wires its events and reads the caller's dictionary of options. Every file added is
 * passed through ValidateFiles, which checks whether the file is in use, its type and its size
 * against the limits in the cloud extension list. Collection, selection and dirty changes
 * re-evaluate the Save and Delete commands. SaveDocuments sends the list through the MVVM Light
 * Messenger under a token built from the parent id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    public class NonPOInvoiceDocDialogViewModel : BaseNavigationViewModel, IDropTarget
    {
        /// <summary>
        /// Read from the caller in Refresh; its negation is passed to the file dialog parameters in
        /// AddDocuments.
        /// </summary>
        private bool _openPreviousSelectedLocation;
        /// <summary>
        /// Prefix of the messenger token in SaveDocuments, so only a receiver registered for the
        /// same parent gets the documents.
        /// </summary>
        private string _parentId;
        private SpecialisedObservableCollection<Lookup> _documentList;
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// When true, CanDeleteDocument refuses to delete the document recorded in _exsistingDoc.
        /// </summary>
        private bool _isForPurchaseLedger = false;
        /// <summary>
        /// Identifier of the first attachment passed in by the caller.
        /// </summary>
        private string _exsistingDoc;
        private bool _isDocViewOnly;
        /// <summary>
        /// Allowed file types with display names and per-type byte limits; when null or empty, only
        /// PDF is offered and the default 10 MB limit applies.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudExtensionDetails;

        public SpecialisedObservableCollection<Lookup> DocumentList
        {
            get { return _documentList; }
            set { Set(() => DocumentList, ref _documentList, value); }
        }

        public List<MenuItem> ContextMenu
        {
            // Built on first read, so the Delete item binds to the same lazily created
            // DeleteDocumentCommand.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        public bool IsDocViewOnly
        {
            get { return _isDocViewOnly; }
            set { Set(() => IsDocViewOnly, ref _isDocViewOnly, value); }
        }

        public NonPOInvoiceDocDialogViewModel()
            : base("Add Document", "Add Document", null)
        {

        }

        protected override void Refresh(object parameter)
        {
            // The list and its event handlers are created only once; a later Refresh reuses it and
            // empties it instead.
            if (_documentList == null)
            {
                DocumentList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
                DocumentList.OnSelectedItemChanged += OnSelectedItemChanged;
                DocumentList.CollectionChanged += DocumentList_CollectionChanged;
            }

            if (_documentList != null && _documentList.Any())
            {
                // Items are cleaned up before Clear so that the removed lookups release their
                // resources.
                DocumentList.CleanupItems();
                DocumentList.Clear();
            }

            // A parameter that is not a string-keyed dictionary skips all option reading, leaving
            // the list empty and the earlier options in place.
            Dictionary<string, object> paramList = parameter as Dictionary<string, object>;
            if (paramList != null)
            {
                List<Lookup> attachments = null;
                bool isDrop = false;

                if (paramList.ContainsKey("Attachments"))
                {
                    attachments = paramList["Attachments"] as List<Lookup>;
                }

                if (paramList.ContainsKey("ParentId"))
                {
                    _parentId = Convert.ToString(paramList["ParentId"]);
                }

                if (paramList.ContainsKey("IsDrop"))
                {
                    isDrop = Convert.ToBoolean(paramList["IsDrop"]);
                }

                if (paramList.ContainsKey("IsOpenPreviousSelectedLocation"))
                {
                    _openPreviousSelectedLocation = Convert.ToBoolean(paramList["IsOpenPreviousSelectedLocation"]);
                }

                if (paramList.ContainsKey("IsFromPurchaseLedger"))
                {
                    _isForPurchaseLedger = Convert.ToBoolean(paramList["IsFromPurchaseLedger"]);
                }

                if (paramList.ContainsKey("IsInViewMode"))
                {
                    IsDocViewOnly = Convert.ToBoolean(paramList["IsInViewMode"]);
                }

                if (attachments != null && attachments.Any())
                {
                    DocumentList.AddRange(attachments);
                    // Example: attachments "a.pdf" then "b.pdf" record the identifier of "a.pdf",
                    // which the purchase ledger case then protects from deletion.
                    _exsistingDoc = attachments.FirstOrDefault().Identifier;
                }

                if (paramList.ContainsKey("CloudDocExtensions"))
                    _cloudExtensionDetails = paramList["CloudDocExtensions"] as List<CloudEntityExtensionDetail>;

                // A dialog opened by a drop already holds new documents, so it is marked dirty
                // right away, which enables Save.
                if (isDrop && !IsDirty)
                {
                    AddIsDirty();
                }
            }

            // Command states must be re-evaluated after the list and the flags change.
            RaiseCommandChanges();
        }

        private void DocumentList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // Commands are created lazily, so one that has never been bound yet has no state to
            // refresh.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_deleteDocumentCommand != null)
            {
                _deleteDocumentCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void OnSelectedItemChanged(Lookup selectedItem)
        {
            RaiseCommandChanges();
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDocuments, CanSaveDocuments));
            }
        }

        /// <summary>
        /// The CanSaveDocuments check is repeated here because the method can be reached even while
        /// the command is disabled.
        /// </summary>
        private void SaveDocuments()
        {
            if (CanSaveDocuments())
            {
                if (_documentList != null && _documentList.Any())
                {
                    // A copy of the list is sent, so the receiver keeps its documents after
                    // Cleanup empties this collection. Example: parent id "42" gives the token
                    // "42AddNonPODocumentToken".
                    Messenger.Default.Send(_documentList.ToList(), _parentId + "AddNonPODocumentToken");
                    CloseAfterSave();
                }
                else
                {
                    // Reached when the list is dirty but empty, for example after every document
                    // has been deleted.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Please add atleast one document to proceed further.");
                }
            }
        }

        /// <summary>
        /// Save depends only on the dirty flag, which is set by drops, additions and deletions.
        /// </summary>
        private bool CanSaveDocuments()
        {
            return IsDirty;
        }

        private RelayCommand _addDocumentCommand;
        public RelayCommand AddDocumentCommand
        {
            get
            {
                return _addDocumentCommand ?? (_addDocumentCommand = new RelayCommand(AddDocuments));
            }
        }

        private RelayCommand _deleteDocumentCommand;
        public RelayCommand DeleteDocumentCommand
        {
            get
            {
                return _deleteDocumentCommand ?? (_deleteDocumentCommand = new RelayCommand(DeleteDocument, CanDeleteDocument));
            }
        }

        private bool CanDeleteDocument()
        {
            // Example: with a purchase ledger opening and attachments "a.pdf" and "b.pdf", only
            // "b.pdf" can be deleted.
            if (_isForPurchaseLedger)
            {
                return (_documentList != null && _documentList.SelectedItem != null && DocumentList.SelectedItem.Identifier != _exsistingDoc);
            }
            else
            {
                return (_documentList != null && _documentList.SelectedItem != null);
            }
        }

        private void DeleteDocument()
        {
            if (CanDeleteDocument())
            {
                DialogParameters parameters = new DialogParameters
                {
                    Content = "Are you sure want to delete selected document?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        // Equals is used because the dialog result is boxed and may be null; any
                        // result other than true keeps the document.
                        if (Equals(value, true))
                        {
                            // The selected item is read when the dialog closes, not when it
                            // opened.
                            DocumentList.Remove(DocumentList.SelectedItem);

                            if (!IsDirty)
                            {
                                AddIsDirty();
                            }

                            RaiseCommandChanges();
                        }
                    }
                };

                VMService.DialogService.Confirm(parameters);
            }
        }

        private void AddDocuments()
        {
            var allowedExtensions = "";

            // Each detail adds a "name|*ext|" pair; the trailing pipe is trimmed. Example:
            // "PDF|*.pdf|Tiff|*.tif|" becomes "PDF|*.pdf|Tiff|*.tif".
            if (_cloudExtensionDetails != null && _cloudExtensionDetails.Any())
            {
                foreach (CloudEntityExtensionDetail cloudExtensionDetail in _cloudExtensionDetails)
                {
                    allowedExtensions += cloudExtensionDetail.DetName + "|*" + cloudExtensionDetail.DetExtension + "|";
                }

                allowedExtensions = allowedExtensions.Trim('|');
            }

            var fileDialogParameters = new FileDialogParameters(!_openPreviousSelectedLocation)
            {
                Filter = string.IsNullOrWhiteSpace(allowedExtensions) ? "Pdf Files (*.pdf)|*.pdf" : allowedExtensions,
                Title = "Open",
                Multiselect = true,
            };

            VMService.DialogService.OpenFileDialog(fileDialogParameters, (b, result) =>
            {
                // Files are added only when the dialog returns true with at least one name;
                // cancelling leaves the list as it is.
                if (Equals(b, true) && result != null && result.FileNames != null
                   && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextItems = new List<MenuItem>();

            // The Delete item shares DeleteDocumentCommand, so it is enabled under the same rules
            // as the button.
            contextItems.Add(new MenuItem
            {
                Label = "Delete",
                Command = DeleteDocumentCommand,
                Icon = new ResourceIcon("DeleteGeometry"),
                EllipseSize = 16,
            });

            return contextItems;
        }

        #region Drag
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            if (data != null && data.Any())
            {
                // Only file drag data counts; other kinds of dragged data are ignored.
                List<FileDragData> fileCollection = data.OfType<FileDragData>().ToList();

                if (fileCollection != null && fileCollection.Any())
                {
                    // ValidateFiles also shows an alert for rejected files, so this check can
                    // raise the error dialog while the files are being dragged over.
                    List<string> validFiles = ValidateFiles(fileCollection.Select(x => x.FileName).ToList());

                    // A drop is accepted if at least one file passes validation.
                    return validFiles != null ? validFiles.Any() : false;
                }
            }

            return false;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            if (data != null && data.Any())
            {
                List<FileDragData> fileCollection = data.OfType<FileDragData>().ToList();

                if (fileCollection != null && fileCollection.Any())
                {
                    // Files are validated again in AddAttachments, so only valid ones are added.
                    AddAttachments(fileCollection.Select(x => x.FileName));
                }
            }
        }
        #endregion

        private void AddAttachments(IEnumerable<string> files)
        {
            if (files != null && files.Any())
            {
                List<string> validFiles = ValidateFiles(files.ToList());

                if (validFiles != null && validFiles.Any())
                {
                    // Each file becomes a lookup whose description is the bare file name and whose
                    // identifier is the full path. Duplicates are not filtered.
                    DocumentList.AddRange(validFiles.Select(x => new Lookup
                    {
                        Description = Path.GetFileNameWithoutExtension(x),
                        Identifier = x
                    }));


                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }

                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Builds the same filter as AddDocuments so the extension check matches the types the
        /// picker offers, then checks each file in turn. Rejection messages for all files are
        /// collected and shown in one alert, and only the files that passed are returned, in their
        /// input order.
        /// </summary>
        private List<string> ValidateFiles(List<string> fileNames)
        {
            var allowedExtensions = "";

            if (_cloudExtensionDetails != null && _cloudExtensionDetails.Any())
            {
                foreach (CloudEntityExtensionDetail cloudExtensionDetail in _cloudExtensionDetails)
                {
                    allowedExtensions += cloudExtensionDetail.DetName + "|*" + cloudExtensionDetail.DetExtension + "|";
                }

                allowedExtensions = allowedExtensions.Trim('|');
            }

            string message = string.Empty;
            List<string> validatedFiles = new List<string>();
            var fileDialogParameters = new FileDialogParameters(true)
            {
                Filter = string.IsNullOrWhiteSpace(allowedExtensions) ? "Pdf Files (*.pdf)|*.pdf" : allowedExtensions,
                Title = "Open",
                Multiselect = true,
            };
            // FileName is set on each pass below, so the in-use and extension checks on the shared
            // parameters apply to the current file.
            fileDialogParameters.FileNames = fileNames.ToArray();

            foreach (string fileName in fileNames)
            {
                bool status = true;
                fileDialogParameters.FileName = fileName;

                // A message that is not blank means the file cannot be used, and its text is shown
                // as the reason.
                var inUseMessage = fileDialogParameters.IsFileinUse();

                //10 MB Default Allowed size
                double sizeLimit = 10;

                // The extension match ignores case and includes the dot, which is how FileInfo
                // reports it. Example: a CteMaxUploadSize of 5242880 bytes gives a limit of 5 MB.
                if (_cloudExtensionDetails != null && _cloudExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower()))
                {
                    var cloudExtensionDetail = _cloudExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower());
                    if (cloudExtensionDetail != null)
                        sizeLimit = (cloudExtensionDetail.CteMaxUploadSize / (1024.0 * 1024.0));
                }

                if (string.IsNullOrWhiteSpace(inUseMessage))
                {
                    // A file with no extension, or one that ValidateSelectedFileForExtension
                    // rejects, fails the type check; the size check still runs, so one file can
                    // collect two messages.
                    if (string.IsNullOrEmpty(Path.GetExtension(fileDialogParameters.FileName)) || !fileDialogParameters.ValidateSelectedFileForExtension())
                    {
                        message += string.Format("Sorry! File {0} is not an acceptable type.", fileName) + Environment.NewLine;
                        status = false;
                    }

                    // Bytes are converted to megabytes. Example: 12582912 bytes is 12 MB, which
                    // fails the 10 MB default, and the limit is shown rounded to two decimals.
                    var fileSize = (new FileInfo(fileName).Length / (1024.0 * 1024.0));
                    if (fileSize > sizeLimit)
                    {
                        message += string.Format("File {0} is greater than {1} MB!", fileName, Math.Round(sizeLimit, 2)) + Environment.NewLine;
                        status = false;
                    }
                    else if (fileSize <= 0)
                    {
                        message += string.Format("Sorry! Size of file {0} is 0 bytes.", fileName) + Environment.NewLine;
                        status = false;
                    }
                }
                else
                {
                    // Type and size are not checked for a file in use.
                    message += inUseMessage;
                    status = false;
                }

                if (status)
                {
                    validatedFiles.Add(fileName);
                }
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, message);
            }

            return validatedFiles;
        }

        public override void Cleanup()
        {
            // Handlers are detached before the list is cleaned up and dropped, so this instance is
            // no longer referenced through its events.
            if (_documentList != null)
            {
                _documentList.OnSelectedItemChanged -= OnSelectedItemChanged;
                _documentList.CollectionChanged -= DocumentList_CollectionChanged;
                _documentList.Cleanup();
                _documentList = null;
            }

            if (_contextMenu != null)
            {
                if (_contextMenu.Any())
                {
                    _contextMenu.ForEach(x => x.Cleanup());
                }

                _contextMenu.Clear();
                _contextMenu = null;
            }

            // Clearing the commands lets the getters build new ones if the instance is refreshed
            // again.
            _saveCommand = null;
            _addDocumentCommand = null;
            _deleteDocumentCommand = null;

            base.Cleanup();
        }
    }
}
