/*
 * Drives a screen that shows and replaces a single guidance-document attachment. RefreshAsync
 * copies the navigation parameter into fields, builds attachment parameters and a document
 * collection, picks a previewer by file type, shows the document and re-evaluates command states.
 * The current document (_docDetail) is shared state: it decides whether download is enabled, which
 * previewer is built and which collection entries are marked deleted when a new attachment
 * arrives. When the collection reports an added document, matching old entries are flagged
 * deleted, the caller's update action receives every entity, and the preview is rebuilt from the
 * first entry not flagged deleted. ExtractNavigationParameters must run before
 * InitializeAttachments and InitializePreviewer, because both read the fields it sets.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.MarineDocumentMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Documents;

namespace EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer
{
    public partial class UploadGuidanceDocumentViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        #region Variables

        // Action for sending the updated list back to the calling view model
        private Action<object> UpdateGuidanceDocListAction;

        /// <summary>
        /// Used as both SourceId and DctId of the attachment parameters, and passed on to the
        /// add-attachment dialog.
        /// </summary>
        private string _documentCategoryTypeId;

        private string _subModuleId;

        private DocumentCategory _documentCategory;

        private string _sourceId;

        private string _parentId;

        /// <summary>
        /// Current document; null when navigation supplied none. It gates CanDownload, feeds the
        /// previewer and identifies the entries replaced in OnAttachmentAdded.
        /// </summary>
        private DocumentDetailViewModel _docDetail;

        /// <summary>
        /// Last parameter given to RefreshAsync; null if it was not of the expected type.
        /// </summary>
        private MarineDocumentMaintainerNavigationParameter _navigationParameters;

        /// <summary>
        /// Handed only to the PDF previewer.
        /// </summary>
        private string _bookmarkTitle;

        private string _etxId;

        /// <summary>
        /// A blank value makes AddGuidanceDocument do nothing.
        /// </summary>
        private string _fileFilter;

        private string _userName;

        /// <summary>
        /// Wraps the header from navigation; its Entity is passed back to the add dialog.
        /// </summary>
        private MarineDocumentMaintainerResponseViewModel _documentCategoryHeader;

        /// <summary>
        /// Rebuilt on every InitializeAttachments call and reused by UpdateDocDetail for new
        /// document view models.
        /// </summary>
        private AttachmentParameters _attachmentParameter;

        #endregion

        #region Properties

        /// <summary>
        /// Replaced with a new collection each time InitializeAttachments runs.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        /// <summary>
        /// Also selects the screen title in SetTitle.
        /// </summary>
        public bool HideAddButton
        {
            get => _hideAddButton;
            set => Set(() => HideAddButton, ref _hideAddButton, value);
        }

        public DocumentDetailPreviewerViewModel Previewer
        {
            get => _previewer;
            set => Set(() => Previewer, ref _previewer, value);
        }

        public string FileName
        {
            get => _fileName;
            set => Set(() => FileName, ref _fileName, value);
        }

        /// <summary>
        /// Created on first access; enabled only while a current document exists.
        /// </summary>
        public RelayCommand DownloadCommand => _downloadCommand ?? (_downloadCommand = new RelayCommand(() => DownloadDocument(), () => CanDownload()));

        /// <summary>
        /// Has no can-execute predicate, so it stays enabled even when AddGuidanceDocument would do
        /// nothing.
        /// </summary>
        public RelayCommand AddGuidanceDocumentCommand => _addGuidanceDocumentCommand ?? (_addGuidanceDocumentCommand = new RelayCommand(() => AddGuidanceDocument()));



        private DocumentDetailCollectionViewModel _items;
        private bool _hideAddButton;
        private DocumentDetailPreviewerViewModel _previewer;
        private string _fileName;
        private RelayCommand _downloadCommand;
        private RelayCommand _addGuidanceDocumentCommand;

        #endregion

        #region Constructors
        public UploadGuidanceDocumentViewModel()
           : base("Management Dates Guidelines", "Management Dates Guidelines")
        {
            // Design-time instances skip runtime setup.
            if (IsInDesignMode)
            {
                return;
            }


        }
        #endregion

        #region Override VM Methods
        /// <summary>
        /// Order matters: the title depends on HideAddButton, attachments on the sub-module id, the
        /// previewer on _docDetail, and display on the previewer. Command states are raised last
        /// because CanDownload reads the document just set.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            SetTitle();

            InitializeAttachments();

            InitializePreviewer();

            await ShowDocument();

            RaiseCommandChanges();
        }

        private void SetTitle()
        {
            // For example, a read-only navigation with HideAddButton true gives "View Attachment".
            Title = HideAddButton ? "View Attachment" : "Edit Attachment";
        }

        /// <summary>
        /// Raise the execution states of all commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (DownloadCommand != null)
            {
                DownloadCommand.RaiseCanExecuteChanged();
            }

            if (AddGuidanceDocumentCommand != null)
            {
                AddGuidanceDocumentCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Methods

        private void ExtractNavigationParameters(object parameter)
        {
            // If the parameter is another type, every field keeps its previous value.
            _navigationParameters = parameter as MarineDocumentMaintainerNavigationParameter;


            if (_navigationParameters != null)
            {


                _parentId = _navigationParameters.ParentId;

                _documentCategoryTypeId = _navigationParameters.DocumentCategoryTypeId;

                _subModuleId = _navigationParameters.SubModuleId;

                _sourceId = _navigationParameters.SourceId;

                _documentCategory = _navigationParameters.DocumentCategory;

                HideAddButton = _navigationParameters.HideAddButton;

                _bookmarkTitle = _navigationParameters.BookmarkTitle;

                _etxId = _navigationParameters.EtxId;

                _fileFilter = _navigationParameters.FileFilter;

                UpdateGuidanceDocListAction = _navigationParameters.UpdateAction;

                // Replaces the current document with the one supplied; a null Document leaves
                // _docDetail null.
                UpdateDocDetail(_navigationParameters.Document);

                _userName = _navigationParameters.UserName;

                // Without a header the previously wrapped one is kept.
                if(_navigationParameters.DocumentCategoryHeader != null) 
                {
                    _documentCategoryHeader = new MarineDocumentMaintainerResponseViewModel(_navigationParameters.DocumentCategoryHeader, NavigationContext);
                }
            }
        }


        private void InitializeAttachments()
        {
            // The sub-module id is mapped to an enum item name and parsed with Enum.Parse, which
            // throws if that text does not name a SubModule member.
            _attachmentParameter = new AttachmentParameters()
            {
                DocumentSubModule = (EvraTo.DataServices.Shared.Enumerations.Common.SubModule)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Common.SubModule), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Common.SubModule), _subModuleId)),
                Category = _documentCategory,
                SourceId = _documentCategoryTypeId,
                DctId = _documentCategoryTypeId,
                FileFilter = _fileFilter,
                IsFinalSave = false,
                EtxId = _etxId,
            };

            // New uploads reported by the collection are routed to OnAttachmentAdded.
            Items = new DocumentDetailCollectionViewModel(NavigationContext, _attachmentParameter)
            {
                OnDocumentAdded = new Action(OnAttachmentAdded)
            };

            // With a known document the collection holds just that entry, and SetStartMarkDirty is
            // called on its first item.
            if (_docDetail != null)
            {
                Items.Add(_docDetail);
                Items.FirstOrDefault().SetStartMarkDirty();
            }
            else
            {
                // Without one, the collection loads its contents and, when loading finishes,
                // UpdatePreview promotes the first entry not flagged deleted to current document.
                // That call rebuilds the collection with this branch taken, so the load happens
                // only once.
                Items.Refresh();
                Items.OnRefreshComplete = () =>
                    {
                        _ = UpdatePreview();
                    };
            }
        }

        /// <summary>
        /// A previewer is made for the document once its details are known.
        /// </summary>
        private void InitializePreviewer()
        {
            // Without a current document no previewer is built and any existing one is kept.
            if (_docDetail != null)
            {
                CreatePreviewer();
            }
        }

        private void CreatePreviewer()
        {
            // The lowercased file type is compared with enum key values: Word, PDF (with the
            // bookmark title), image and text types get dedicated previewers, and a listed group
            // of other types gets the generic previewer. A blank or unlisted type leaves Previewer
            // unchanged.
            if (!string.IsNullOrWhiteSpace(_docDetail.DocumentFileType))
            {
                var fileType = _docDetail.DocumentFileType.ToLower();

                if (fileType == EnumsHelper.GetKeyValue(DocumentFileType.Doc) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Docx))
                {
                    Previewer = new WordDocumentDetailPreviewerViewModel(NavigationContext, _docDetail.EttId, _documentCategory, _docDetail.DatId, _docDetail.FilePath);
                }
                else if (fileType == EnumsHelper.GetKeyValue(DocumentFileType.Pdf))
                {
                    Previewer = new PdfDocumentDetailPreviewerViewModel(NavigationContext, _docDetail.EttId, _documentCategory, _docDetail.DatId, _docDetail.FilePath, _bookmarkTitle);
                }
                else if (fileType == EnumsHelper.GetKeyValue(DocumentFileType.Jpg) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Jpeg) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Png))
                {
                    Previewer = new ImageDocumentDetailPreviewerViewModel(NavigationContext, _docDetail.EttId, _documentCategory, _docDetail.DatId, _docDetail.FilePath);
                }
                else if (fileType == EnumsHelper.GetKeyValue(DocumentFileType.Txt))
                {
                    Previewer = new TextDocumentDetailPreviewerViewModel(NavigationContext, _docDetail.EttId, _documentCategory, _docDetail.DatId, _docDetail.FilePath);
                }
                else if (fileType == EnumsHelper.GetKeyValue(DocumentFileType.Xls) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Xlsx)
                    || fileType == EnumsHelper.GetKeyValue(DocumentFileType.HTM) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Html)
                    || fileType == EnumsHelper.GetKeyValue(DocumentFileType.msg) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.zip)
                    || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Csv) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Ods)
                    || fileType == EnumsHelper.GetKeyValue(DocumentFileType.SIRE_TXT) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Xml)
                    || fileType == EnumsHelper.GetKeyValue(DocFileType.Unknown)
                    || fileType == EnumsHelper.GetKeyValue(DocumentFileType.rtf) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.Sus)
                    || fileType == EnumsHelper.GetKeyValue(DocumentFileType.DWG) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.FileA7)
                    || fileType == EnumsHelper.GetKeyValue(DocumentFileType.FileB) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.SIRECY)
                    || fileType == EnumsHelper.GetKeyValue(DocumentFileType.ppt) || fileType == EnumsHelper.GetKeyValue(DocumentFileType.pptx))
                {
                    Previewer = new OtherDocumentDetailPreviewerViewModel(NavigationContext, _docDetail.EttId, _documentCategory, _docDetail.DatId, _docDetail.FilePath);
                }
            }
        }
        private async Task ShowDocument()
        {
            // Does nothing when no previewer matched.
            if (Previewer != null)
            {
                await Previewer.ShowDocumentAsync();
            }
        }

        private bool CanDownload()
        {
            return _docDetail != null;
        }

        private void DownloadDocument()
        {
            // Entries with both ids go through the cloud download, started without awaiting.
            // Otherwise the document view model's own view-file command is used.
            if (!string.IsNullOrWhiteSpace(_docDetail.DatId) && !string.IsNullOrWhiteSpace(_docDetail.EttId))
            {
                _ = DownloadDocumentAsync(false);
            }
            else
            {
                _docDetail.ViewFileCommand.Execute(null);
            }
        }

        /// <summary>
        /// Returns the downloaded path, or null when there is no document or the download is
        /// cancelled. The busy indicator is paired add/remove in finally, so it is released on
        /// every exit. Other exceptions propagate to the caller.
        /// </summary>
        private async Task<string> DownloadDocumentAsync(bool hideProgressBar, string downloadFolderPath = null)
        {
            var cancelToken = GetCurrentCancellationToken();

            string documentPath = null;

            if (_docDetail != null)
            {
                AddIsBusy();

                try
                {
                    // hideProgressBar maps to HideDownloadedDocumentOnUI, and a null folder path
                    // is passed through unchanged.
                    documentPath = await VMService.DataService.DocumentService.DownloadMOCCloudDocument(
                        _docDetail.EttId, _docDetail.DatId, _documentCategory,
                        new ProgressIndicator(),
                        cancelToken, new CustomQueueRequest { FolderPath = downloadFolderPath, HideDownloadedDocumentOnUI = hideProgressBar });
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                documentPath = null;
            }
            return documentPath;
        }

        private void AddGuidanceDocument ()
        {
            // The dialog receives the collection's ID as ParentId, which ties the new attachment
            // to this collection.
            if (!string.IsNullOrWhiteSpace(_fileFilter))
            {
                VMService.ModuleNavigationService.Common.NavigateToAddAttachmentGuidanceDocDialogView(NavigationContext, new MarineDocumentMaintainerNavigationParameter() { FileFilter = _fileFilter, 
                                                                                                                                                                                    ParentId = Items.ID, 
                                                                                                                                                                                    DocumentCategoryTypeId = _documentCategoryTypeId,
                                                                                                                                                                                    DocumentCategoryHeader = _documentCategoryHeader != null ? _documentCategoryHeader.Entity : null,
                                                                                                                                                                                    UserName = _userName});
            }
        }

        /// <summary>
        /// Called by the collection when a document is added, so the current document is treated as
        /// replaced.
        /// </summary>
        private void OnAttachmentAdded()
        {
            if (_docDetail != null)
            {
                // Matches on DatId only when the current DatId is non-blank, and on ID in all
                // cases. With a blank DatId, only entries sharing the current ID are flagged.
                var existingDocs = Items.Where(x => (!string.IsNullOrWhiteSpace(_docDetail.DatId) && x.DatId == _docDetail.DatId) || x.ID == _docDetail.ID);
                if (existingDocs != null && existingDocs.Any())
                {
                    existingDocs.ToList().ForEach(x => x.IsDeleted = true);
                }
            }

            // Send the updated document list to the calling page
            if (UpdateGuidanceDocListAction != null)
            {
                // The list sent includes entries just flagged deleted, so the caller sees the
                // removals as well as the new document.
                UpdateGuidanceDocListAction(Items.Select(x => x.Entity).ToList());
            }


            _ = UpdatePreview();
        }

        private async Task UpdatePreview()
        {
            // If the collection is empty or every entry is flagged deleted, the current document,
            // previewer and collection stay as they are.
            if (Items.Any(x => !x.IsDeleted))
            {
                // The first remaining entry becomes current, and the attachment, previewer and
                // display steps are then repeated in the same order as in RefreshAsync.
                UpdateDocDetail(Items.FirstOrDefault(x => !x.IsDeleted).Entity);

                InitializeAttachments();

                InitializePreviewer();

                await ShowDocument();

                RaiseCommandChanges();
            }

        }

        private void UpdateDocDetail(DocumentDetail newEntity)
        {
            // The old document view model is cleaned up before being replaced, so two are never
            // held at once.
            if (_docDetail != null)
            {
                _docDetail.Cleanup();
                _docDetail = null;
            }

            if (newEntity != null)
            {
                // Uses whatever attachment parameters exist at this moment and this view model's
                // ID.
                _docDetail = new DocumentDetailViewModel(newEntity, NavigationContext, _attachmentParameter, ID, false);
                // The file name is set before Title is read for FileName. A null entity leaves
                // FileName at its previous value.
                _docDetail.SetFileName(_docDetail.FilePath);


                FileName = _docDetail.Title;
            }
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Releases state in order: the current document, parameters, collection and previewer
            // (the last two with their own Cleanup), then the commands and the caller's action,
            // and finally the base class.
            if (_docDetail != null)
            {
                _docDetail = null;
            }

            if (_navigationParameters != null)
            {
                _navigationParameters = null;
            }

            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (Previewer != null)
            {
                Previewer.Cleanup();
                Previewer = null;
            }

            // Nulling the backing fields means a later access to the command properties would
            // create new commands.
            _downloadCommand = null;

            _addGuidanceDocumentCommand = null;

            UpdateGuidanceDocListAction = null;

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// These setters raise change notifications, but ExtractNavigationParameters writes the
        /// backing fields directly, so values arriving by navigation raise none.
        /// </summary>
        public string DocumentCategoryTypeId
        {
            get { return _documentCategoryTypeId; }
            set
            {
                _documentCategoryTypeId = value;
                RaisePropertyChanged(() => DocumentCategoryTypeId);
            }
        }

        public DocumentCategory DocumentCategory
        {
            get { return _documentCategory; }
            set
            {
                _documentCategory = value;
                RaisePropertyChanged(() => DocumentCategory);
            }
        }

        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public string EtxId
        {
            get { return _etxId; }
            set
            {
                _etxId = value;
                RaisePropertyChanged(() => EtxId);
            }
        }

        /// <summary>
        /// Setting this to blank stops AddGuidanceDocument from opening the dialog.
        /// </summary>
        public string FileFilter
        {
            get { return _fileFilter; }
            set
            {
                _fileFilter = value;
                RaisePropertyChanged(() => FileFilter);
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        /// <summary>
        /// Its Entity is what AddGuidanceDocument forwards as DocumentCategoryHeader, or null when
        /// unset.
        /// </summary>
        public MarineDocumentMaintainerResponseViewModel DocumentCategoryHeader
        {
            get { return _documentCategoryHeader; }
            set
            {
                _documentCategoryHeader = value;
                RaisePropertyChanged(() => DocumentCategoryHeader);
            }
        }
    }
}
