/*
 * Shows a marine guidance PDF in a Telerik viewer and lets the user download it or upload a
 * replacement. Refresh reads the navigation parameter, then builds an attachment collection: a
 * document passed in is shown at once, otherwise the collection loads and ShowDocument runs when
 * loading completes. ShowDocumentAsync downloads the first item to the temp folder, imports it
 * into PdfDocument and can move the viewer to a named bookmark. The viewer arrives through an
 * attached property kept in a static field, and SaveGuidanceDocument replaces the old file,
 * notifies the parent and reloads.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading.Tasks;
using System.IO;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Navigation;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer
{
    public partial class UploadPurchGuidanceDocumentViewModel : BaseNavigationViewModel
    {
        private string _documentCategoryTypeId;
        private string _subModuleId;
        private DocumentCategory _documentCategory;
        private string _sourceId;
        private string _parentId;
        /// <summary>
        /// The entity currently shown; taken from the first item of Items and used for both
        /// download and replacement.
        /// </summary>
        private Contracts.Custom.Document.DocumentDetail _docDetail;
        private AttachmentParameters _attachmentParameters;
        /// <summary>
        /// Kept so a successful upload can re-run Refresh with the same parameter.
        /// </summary>
        private MarineDocumentMaintainerNavigationParameter _navigationParameters;
        /// <summary>
        /// Text matched case-insensitively against the PDF's bookmark titles to choose where the
        /// viewer opens.
        /// </summary>
        private string _bookmarkTitle;
        private string _etxId;
        /// <summary>
        /// Temp copy of the shown document; it is deleted when the import stream closes.
        /// </summary>
        private string _tempDownloadDocumentPath;
        /// <summary>
        /// Document passed in by the caller; when present it is shown without loading the
        /// collection.
        /// </summary>
        private Contracts.Custom.Document.DocumentDetail _document;

        private DocumentDetailCollectionViewModel _items;
        private bool _hideAddButton;
        private RadFixedDocument _pdfDocument;
        private RelayCommand _downloadCommand;
        private RelayCommand _addGuidanceDocumentCommand;

        /// <summary>
        /// The <see cref="RadPdfViewer" /> bindable property.
        /// </summary>
        public static readonly DependencyProperty RadPdfViewerProperty =
            DependencyProperty.RegisterAttached("RadPdfViewer", typeof(RadPdfViewer), typeof(UploadPurchGuidanceDocumentViewModel), new FrameworkPropertyMetadata(OnRadPdfViewerChanged));

        /// <summary>
        /// Gets the RadPdfViewer property.  This dependency property 
        /// indicates the pdf viewer to use.
        /// </summary>
        public static RadPdfViewer GetRadPdfViewer(DependencyObject element)
        {
            return (RadPdfViewer)element.GetValue(RadPdfViewerProperty);
        }

        /// <summary>
        /// Keeps the viewer the view attaches, so that the shown document can be handed to it.
        /// </summary>
        private static void OnRadPdfViewerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The field is static, so it holds the viewer attached most recently by any instance.
            pdfViewer = e.NewValue as RadPdfViewer;
        }

        /// <summary>
        /// Items
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public bool HideAddButton
        {
            get
            {
                return _hideAddButton;
            }
            set
            {
                Set(() => HideAddButton, ref _hideAddButton, value);
            }
        }

        public RadFixedDocument PdfDocument
        {
            get
            {
                return _pdfDocument;
            }
            set
            {
                Set(() => PdfDocument, ref _pdfDocument, value);
            }
        }

        /// <summary>
        /// Read by ShowDocumentAsync to run the bookmark commands on the attached viewer.
        /// </summary>
        private static RadPdfViewer pdfViewer = null;

        public RelayCommand DownloadCommand
        {
            get
            {
                return _downloadCommand ?? (_downloadCommand = new RelayCommand(
                    DownloadDocument,
                    CanDownload));
            }
        }

        public RelayCommand AddGuidanceDocumentCommand
        {
            get
            {
                return _addGuidanceDocumentCommand ?? (_addGuidanceDocumentCommand = new RelayCommand(
                    AddGuidanceDocument,
                    CanAddGuidanceDocument));
            }
        }
        #region Constructors


        /// <summary>
        /// constructor
        /// </summary>
        public UploadPurchGuidanceDocumentViewModel()
            : base("Management Dates Guidelines", "Management Dates Guidelines", null)
        {
            if(IsInDesignMode)
            {

            }
        }

        #endregion

        public override void RaiseCommandChanges()
        {
            // Reading the properties creates the commands if needed, so both are re-evaluated
            // here.
            if(DownloadCommand is not null)
            {
                DownloadCommand.RaiseCanExecuteChanged();
            }

            if(AddGuidanceDocumentCommand is not null)
            {
                AddGuidanceDocumentCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Takes the guidance document's details from the navigation parameter, then builds the
        /// attachments, which show the document.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The parameter must be read first, because InitialiseAttachments uses the sub-module,
            // category, ids and document it stores.
            ExtractNavigationParameters(parameter);
            InitialiseAttachments();
        }

        private void ExtractNavigationParameters(object parameter)
        {
            _navigationParameters = parameter as MarineDocumentMaintainerNavigationParameter;
            // A parameter of another type leaves every field from the previous call in place.
            if(_navigationParameters is not null)
            {
                _parentId = _navigationParameters.ParentId;
                _documentCategoryTypeId = _navigationParameters.DocumentCategoryTypeId;
                _subModuleId = _navigationParameters.SubModuleId;
                _sourceId = _navigationParameters.SourceId;
                _documentCategory = _navigationParameters.DocumentCategory;
                Title = _navigationParameters.PopupTitle;
                HideAddButton = _navigationParameters.HideAddButton;
                _bookmarkTitle = _navigationParameters.BookmarkTitle;
                _etxId = _navigationParameters.EtxId;
                _document = _navigationParameters.Document;
            }
        }

        private void InitialiseAttachments()
        {
            // The sub-module id is a key value; the helper turns it into a SubModule name, and
            // Enum.Parse throws if that result is not a member name.
            var attachmentParameters = new AttachmentParameters()
            {
                DocumentSubModule = (SubModule)Enum.Parse(typeof(SubModule), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(SubModule), _subModuleId)),
                Category = _documentCategory,
                SourceId = _documentCategoryTypeId,
                DctId = _documentCategoryTypeId,
                IsFinalSave = true,
                EtxId = _etxId
            };

            // A new collection replaces the old one on each Refresh.
            Items = new DocumentDetailCollectionViewModel(NavigationContext, attachmentParameters);
            if(_document is not null)
            {
                // A passed-in document is added directly and shown, with no load from the service.
                Items.Add(new DocumentDetailViewModel(_document, NavigationContext, attachmentParameters, ID, false));
                ShowDocument();
            }
            else
            {
                Items.Refresh();
                // ShowDocument then runs when the collection's loading completes.
                Items.OnRefreshComplete += ShowDocument;
            }
        }

        private async Task ShowDocumentAsync()
        {
            // Only the first item is shown; with no items, _docDetail keeps the document shown
            // before.
            if(Items is not null && Items.Any())
            {
                _docDetail = Items.FirstOrDefault().Entity;
            }

            if(_docDetail is not null)
            {
                AddIsBusy();

                try
                {
                    // Downloads into the temp folder with the download hidden from the UI, since
                    // hideProgressBar is passed as HideDownloadedDocumentOnUI.
                    _tempDownloadDocumentPath = await DownloadDocumentAsync(true, System.IO.Path.GetTempPath());

                    // A null path, as after a cancelled download, clears PdfDocument instead.
                    if(!string.IsNullOrWhiteSpace(_tempDownloadDocumentPath) && File.Exists(_tempDownloadDocumentPath))
                    {
                        // OnDemand reading reads pages later, so CopyStream is set because the
                        // file stream below is closed, and the file deleted, right after Import.
                        Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Import.PdfImportSettings settings
                   = new Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Import.PdfImportSettings
                   {
                       ReadingMode = Telerik.Windows.Documents.Fixed.FormatProviders.ReadingMode.OnDemand,
                       CopyStream = true,
                       UseOldRendering = true
                   };

                        Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.PdfFormatProvider provider
                            = new Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.PdfFormatProvider
                            {
                                ImportSettings = settings
                            };
                        // DeleteOnClose removes the temp file as soon as the using block ends, and
                        // FileShare.None keeps other openers out while it is read.
                        using(FileStream fileStream = new FileStream(_tempDownloadDocumentPath, FileMode.Open, FileAccess.Read, FileShare.None, 512, FileOptions.DeleteOnClose))
                        {
                            PdfDocument = provider.Import(fileStream);
                        }
                        // The bookmark jump runs only with a title and at least one bookmark.
                        if(!string.IsNullOrWhiteSpace(_bookmarkTitle) && PdfDocument is not null && PdfDocument.Bookmarks is not null && PdfDocument.Bookmarks.Any())
                        {
                            // Matching is a case-insensitive substring test: a title "dates"
                            // matches a bookmark "Management Dates", and the first match wins.
                            var bookmarkItem = PdfDocument.Bookmarks.FirstOrDefault(x => x.Title.ToUpper().Contains(_bookmarkTitle.ToUpper()));
                            // Activating moves the view to the bookmark; syncing then makes it the
                            // viewer's current bookmark item.
                            pdfViewer.CommandDescriptors.ActivateBookmarkItemCommandDescriptor.Command.Execute(bookmarkItem);
                            pdfViewer.CommandDescriptors.SyncCurrentBookmarkItemCommandDescriptor.Command.Execute(bookmarkItem);
                        }
                    }
                    else
                    {
                        PdfDocument = null;
                    }
                }
                catch(Exception)
                {

                }
                finally
                {
                    // Busy is removed in finally, so the indicator clears even when download or
                    // import throws.
                    RemoveIsBusy();
                }
            }
            // Runs in every case so Download reflects whether PdfDocument is now set.
            RaiseCommandChanges();
        }

        private bool CanDownload()
        {
            return _pdfDocument is not null;
        }

        /// <summary>
        /// Downloads the shown document to the user's download folder, with its progress shown.
        /// </summary>
        private void DownloadDocument()
        {
            // Not awaited; with no folder given, a null FolderPath is passed and the download is
            // shown in the UI.
            var task = DownloadDocumentAsync(false);
        }

        /// <summary>
        /// A document can be added unless the dialog hides the add button.
        /// </summary>
        private bool CanAddGuidanceDocument()
        {
            // Also false until InitialiseAttachments has created Items.
            return !HideAddButton && Items != null;
        }

        /// <summary>
        /// Returns the downloaded file's path, or null when no document is shown or the download is
        /// cancelled.
        /// </summary>
        private async Task<string> DownloadDocumentAsync(bool hideProgressBar, string downloadFolderPath = null)
        {
            // The current token lets a pending download be cancelled; cancellation is caught below
            // and yields null.
            var cancelToken = GetCurrentCancellationToken();
            string documentPath = null;
            if(_docDetail is not null)
            {
                AddIsBusy();
                try
                {
                    //download
                    documentPath = await VMService.DataService.DocumentService.DownloadMOCCloudDocument(_docDetail.EttId, _docDetail.DatId, _documentCategory, new EvraTo.Framework.Common.ViewModel.ProgressIndicator(), cancelToken, new CustomQueueRequest() { FolderPath = downloadFolderPath, HideDownloadedDocumentOnUI = hideProgressBar });
                }
                catch(OperationCanceledException)
                {
                }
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

        private void AddGuidanceDocument()
        {
            VMService.DialogService.OpenFileDialog(GetDialogParameters(), (b, result) =>
            {
                // Only a confirmed dialog with a chosen file starts the upload; the task is not
                // awaited.
                if(b == true && !string.IsNullOrWhiteSpace(result.FileName))
                {
                    var _ = SaveGuidanceDocument(result.FileName);
                }
            });
        }

        private FileDialogParameters GetDialogParameters()
        {
            // Uses the collection's filter when available, otherwise PDF only.
            var filter = Items is not null && Items.Parameters is not null ? Items.Parameters.FileFilter : "Pdf Files (*.pdf)|*.pdf";
            FileDialogParameters parameters = new FileDialogParameters(true)
            {
                Filter = filter,
                Title = "Open",
                Multiselect = false
            };

            // The filter "Pdf Files (*.pdf)|*.pdf" splits into 2 parts, giving 1; in general the
            // result is the number of description and pattern pairs, so with a one-based index the
            // last pair is preselected.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;
            return parameters;
        }

        private async Task SaveGuidanceDocument(string filePath)
        {
            string fileName = System.IO.Path.GetFileNameWithoutExtension(filePath);
            // With a shown document that has an EttId, old entries are marked deleted before the
            // new file is added so the upload replaces them.
            if(_docDetail is not null && !string.IsNullOrWhiteSpace(_docDetail.EttId))
            {
                // An item matches when it has the same EttId, when it has a DatId but no EttId, or
                // when its DatId equals the shown document's.
                var existingFiles = Items.Where(x => (!string.IsNullOrWhiteSpace(x.EttId) && x.EttId == _docDetail.EttId) || (!string.IsNullOrWhiteSpace(x.DatId) && string.IsNullOrWhiteSpace(x.EttId)) || x.DatId == _docDetail.DatId);
                if(existingFiles is not null && existingFiles.Any())
                {
                    existingFiles.ToList().ForEach(x => x.IsDeleted = true);
                }

                //required to sync again when user save the attachement.
                Items.Add(new DocumentDetailViewModel(NavigationContext, Items.Parameters, filePath, _parentId, false) { RequiredToSync = true });
            }
            else
            {
                // With no shown document nothing is replaced; RequiredToSync marks the new file
                // for upload.
                Items.Add(new DocumentDetailViewModel(NavigationContext, Items.Parameters, filePath, _parentId, false) { RequiredToSync = true });
            }

            AddIsBusy();
            bool response = false;
            try
            {
                // Uploads with the source id and category from the navigation parameter; a
                // cancellation leaves response false.
                response = await Items.UploadAttachments(null, _sourceId, _documentCategory);
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only a successful upload sends true to listeners on the _parentId token and re-runs
            // Refresh, which rebuilds Items and shows the document again.
            if(response)
            {
                //send the message to the parent view to update the attachment
                Messenger.Default.Send(response, _parentId);
                Refresh(_navigationParameters);
            }

            // Dirty flags are cleared whatever the upload's result, on the collection, this view
            // model, its context and the parent context.
            if(Items is not null)
            {
                Items.ClearIsDirty();
            }

            ClearIsDirty();
            if(NavigationContext is not null)
            {
                if(NavigationContext.ParentNavigationContext is not null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }

                NavigationContext.ClearIsDirty();
            }
        }

        public override void Cleanup()
        {
            // Drops the shown document and both commands before the base cleanup.
            if(_pdfDocument is not null)
            {
                _pdfDocument = null;
            }
            _downloadCommand = null;
            _addGuidanceDocumentCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Raises a change on every set, like SourceId and EtxId below.
        /// </summary>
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

        public string EtxId
        {
            get { return _etxId; }
            set
            {
                _etxId = value;
                RaisePropertyChanged(() => EtxId);
            }
        }

        private void ShowDocument()
        {
            // Parameterless and not awaited, so it serves as the OnRefreshComplete handler and as
            // the direct call from InitialiseAttachments.
            var task = ShowDocumentAsync();
        }
    }
}
