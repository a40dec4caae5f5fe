/*
 * Lets a user place crew and manager signature boxes on the pages of a contract template and send
 * them to HelloSign as a test. RefreshAsync takes the selected template's identifier, then finds
 * and downloads its document from the cloud store and renders each page to a bitmap. The page
 * commands step through these bitmaps. AllSignatures holds every box of the template, and
 * Signatures is rebuilt on each page change with only the boxes on the current page; both lists
 * hold the same view model instances. SendSignatureRequest saves the document as a PDF and posts
 * it with one field per box.
 */
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using HelloSign;
using FormField = HelloSign.FormField;
using Spire.Doc;
using Spire.Doc.Documents;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Spire.Doc.Fields;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractTemplateMaintainer
{
    public class ContractTemplateSignatureMappingViewModel : BaseNavigationViewModel
    {
        #region Constructor

        /// <summary>
        /// Subscribes to document selection messages, so another component can swap the rendered
        /// pages. The page counter starts at 1 because pages are numbered from one and
        /// DisplayPageNumber indexes with pageNumber - 1.
        /// </summary>
        public ContractTemplateSignatureMappingViewModel(INavigationContext navigationContext) : base("Signature Mapping", "Signature Mapping", navigationContext, null)
        {
            Messenger.Default.Register<SelectionMessage<Spire.Doc.Document>>(this, OnDocumentChanged);
            _currentPage = 1;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// These HelloSign settings are read from the application config each time an instance is
        /// created.
        /// </summary>
        private string _helloSignAPIKey = ConfigurationManager.AppSettings["HelloSignAPIKey"];
        private string _helloSignClientId = ConfigurationManager.AppSettings["HelloSignClientId"];
        /// <summary>
        /// When true, the request is sent without the client id; when false, _helloSignClientId is
        /// passed along with it.
        /// </summary>
        private bool _useHellosignLiveMode = Convert.ToBoolean(ConfigurationManager.AppSettings["UseHellosignLiveMode"].ToString());

        private List<CrewContractTemplateSignatureMapViewModel> _allSignatures;
        private CrewContractTemplateSignatureMapViewModel _selectedSignature;
        /// <summary>
        /// One-based number of the page on screen. It stays between 1 and _contractPageCount
        /// through the CanNavigate checks.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// Number of rendered pages. Zero disables both page commands.
        /// </summary>
        private int _contractPageCount;
        /// <summary>
        /// Identifier of the template passed to RefreshAsync. It is used as both the matched
        /// identifier and the field value in the cloud search.
        /// </summary>
        private string _templateId;

        /// <summary>
        /// One bitmap per page of the document, in page order. It is replaced with a new empty list
        /// each time a document is initialised.
        /// </summary>
        private List<BitmapImage> _contractPageImages;
        private CloudDocumentDownloadRequest _downloadRequest;
        private CloudDocumentSearchResponse _downloadResponse;
        private ImageSource _pageImageSource;
        private SpecialisedObservableCollection<CrewContractTemplateSignatureMapViewModel> _signatures;

        private Document _contractDocument;

        private bool _canUserPreviewSignatures;

        #endregion

        #region Public Fields

        /// <summary>
        /// Callback invoked after a box is added or removed, so the owner can react to the change
        /// in the mapping.
        /// </summary>
        public Action OnAddSignature;

        #endregion

        #region Properties

        public List<CrewContractTemplateSignatureMapViewModel> AllSignatures
        {
            get { return _allSignatures; }
            set { Set(() => AllSignatures, ref _allSignatures, value); }
        }

        public ImageSource PageImageSource
        {
            get { return _pageImageSource; }
            set { Set(() => PageImageSource, ref _pageImageSource, value); }
        }

        public SpecialisedObservableCollection<CrewContractTemplateSignatureMapViewModel> Signatures
        {
            get { return _signatures; }
            set { Set(() => Signatures, ref _signatures, value); }
        }

        public Document ContractDocument
        {
            get { return _contractDocument; }
            set { Set(() => ContractDocument, ref _contractDocument, value); }
        }

        public bool CanUserPreviewSignatures
        {
            get { return _canUserPreviewSignatures; }
            set { Set(() => CanUserPreviewSignatures, ref _canUserPreviewSignatures, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _nextPageCommand;
        private RelayCommand _previousPageCommand;
        private RelayCommand _addCrewSignCommand;
        private RelayCommand _addManagerSignCommand;
        private RelayCommand _sendSignatureRequestCommand;
        private RelayCommand<object> _removeSignatureCommand;

        public RelayCommand NextPageCommand
        {
            get { return _nextPageCommand ?? (_nextPageCommand = new RelayCommand(NavigateNextPage, CanNavigateNextPage)); }
        }

        public RelayCommand PreviousPageCommand
        {
            get { return _previousPageCommand ?? (_previousPageCommand = new RelayCommand(NavigatePreviousPage, CanNavigatePreviousPage)); }
        }

        public RelayCommand AddCrewSignCommand
        {
            get { return _addCrewSignCommand ?? (_addCrewSignCommand = new RelayCommand(AddCrewSignature)); }
        }

        public RelayCommand AddManagerSignCommand
        {
            get { return _addManagerSignCommand ?? (_addManagerSignCommand = new RelayCommand(AddManagerSignature)); }
        }

        public RelayCommand SendSignatureRequestCommand
        {
            get { return _sendSignatureRequestCommand ?? (_sendSignatureRequestCommand = new RelayCommand(SendSignatureRequest)); }
        }

        public RelayCommand<object> RemoveSignatureCommand
        {
            get { return _removeSignatureCommand ?? (_removeSignatureCommand = new RelayCommand<object>(RemoveSelectedSignature)); }
        }
        #endregion

        #region BusyHandlers

        /// <summary>
        /// Runs the whole request on a thread-pool task so the PDF export and the network call stay
        /// off the UI thread. For that reason all feedback goes through AlertOnUI. Any exception,
        /// including one from the email lookup, ends in the generic error alert. ContractDocument
        /// must already hold the downloaded document.
        /// </summary>
        private async void SendSignatureRequest()
        {
            await System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    //Get current user email address.
                    string userEmailAddress = await GetLoggedInUserEmail();
                    if (string.IsNullOrWhiteSpace(userEmailAddress))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "User Email not found!");
                        return;
                    }

                    // Create a new SignatureRequest
                    SignatureRequest request = new SignatureRequest();
                    List<FormField> formFields = new List<FormField>();
                    Stream documentStream = new MemoryStream();
                    ContractDocument.SaveToStream(documentStream, FileFormat.PDF);
                    documentStream.Position = 0;//Setting streamposition to 0 to avoid generating blank pdf at client side.
                    // ReadBytes with the full stream length copies the complete PDF into the
                    // array.
                    byte[] content = new BinaryReader(documentStream).ReadBytes(Convert.ToInt32(documentStream.Length));

                    // One signer is registered, using the logged-in user's own email address.
                    request.AddSigner(userEmailAddress, "Signer 1");
                    int signCount = 1;
                    // Field names are numbered in list order, so three boxes become sign1, sign2
                    // and sign3. Position and size are cast to int, which drops any fractional
                    // part.
                    foreach (var signature in AllSignatures)
                    {
                        formFields.Add(new FormField("sign" + signCount++, "signature", signature.Page, (int)signature.HelloSignX, (int)signature.HelloSignY, (int)signature.HelloSignWidth, (int)signature.HelloSignHeight));
                    }
                    request.AddFile(content, "Contract.pdf").WithFields(formFields.ToArray());
                    request.Title = "Crew Contract Signature Field Test";
                    // Every request built here is flagged as a test request.
                    request.TestMode = true;

                    // Create the client
                    var client = new Client(_helloSignAPIKey);
                    // The current protocol setting is saved so the process-wide value can be put
                    // back after the call. During the call, TLS 1.1 and 1.2 are allowed.
                    SecurityProtocolType currentProtocol = ServicePointManager.SecurityProtocol;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    SignatureRequest response;
                    if (_useHellosignLiveMode)
                    {
                        response = client.SendSignatureRequest(request);
                    }
                    else
                    {
                        response = client.SendSignatureRequest(request, clientId: _helloSignClientId);
                    }
                    ServicePointManager.SecurityProtocol = currentProtocol;

                    VMService.DialogService.AlertOnUI(MessageType.Info, "Hellosign request sent successfully.");
                }
                catch (Exception)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Some error occured while sending signature request.");
                }
            });
        }

        /// <summary>
        /// Resolves the current user and then looks up that user's detail record to read the email.
        /// On cancellation it returns null, which the caller treats as no email. Other exceptions
        /// reach the caller's catch.
        /// </summary>
        private async Task<string> GetLoggedInUserEmail()
        {
            UserDetailMain userEmailDetail = null;
            try
            {
                User userDetails = await VMService.UserSessionData.GetCurrentUser();
                userEmailDetail = await VMService.DataService.SSSharedAPI.GetUserDetailById(userDetails.UserId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            return userEmailDetail == null ? default(string) : userEmailDetail.EmailId;
        }

        #endregion

        #region Event handlers
        private bool CanNavigatePreviousPage()
        {
            // Previous is allowed only from page 2 onward, and only when a document has pages.
            return _contractPageCount > 0 && _currentPage > 1;
        }

        private void NavigatePreviousPage()
        {
            // The counter is decremented before the call, so the page shown and the page used to
            // filter Signatures are the same.
            DisplayPageNumber(--_currentPage);
        }

        private bool CanNavigateNextPage()
        {
            // With 3 pages, Next is enabled on pages 1 and 2 and disabled on page 3.
            return _contractPageCount > 0 && _currentPage < _contractPageCount;
        }

        private void NavigateNextPage()
        {
            DisplayPageNumber(++_currentPage);
        }

        /// <summary>
        /// Re-renders the pages from the message's document but leaves ContractDocument unchanged.
        /// A signature request therefore still sends the downloaded document.
        /// </summary>
        private void OnDocumentChanged(SelectionMessage<Document> message)
        {
            InitialiseNewDocument(message.SelectedItem);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Always returns to page 1. The page count is updated only when rendering produced images,
        /// so a null document leaves the old count in place, and callers must reset it themselves.
        /// </summary>
        private void InitialiseNewDocument(Document document)
        {
            _currentPage = 1;
            _contractPageImages = new List<BitmapImage>();

            if (document != null)
            {
                Image[] images = document.SaveToImages(ImageType.Bitmap);
                if (images != null && images.Any())
                {
                    foreach (Image image in images)
                    {
                        using (MemoryStream memory = new MemoryStream())
                        {
                            image.Save(memory, ImageFormat.Bmp);
                            memory.Position = 0;
                            var bitmapimage = new BitmapImage();
                            bitmapimage.BeginInit();
                            // OnLoad makes EndInit read the whole image at once. Without it, the
                            // bitmap would need the MemoryStream after the using block has
                            // disposed it.
                            bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapimage.StreamSource = memory;
                            bitmapimage.EndInit();
                            _contractPageImages.Add(bitmapimage);
                        }
                    }
                    _contractPageCount = _contractPageImages.Count();
                }
            }

            DisplayPageNumber(_currentPage);
        }

        private void DisplayPageNumber(int pageNumber)
        {
            // With no rendered pages, the image and Signatures are left as they are; only the
            // command states are refreshed.
            if (_contractPageImages != null && _contractPageImages.Any())
            {
                PageImageSource = _contractPageImages[pageNumber - 1];
                if (AllSignatures != null)
                {
                    // A new collection is built from AllSignatures rather than kept in sync, so a
                    // change to AllSignatures shows up only at the next display call.
                    Signatures = new SpecialisedObservableCollection<CrewContractTemplateSignatureMapViewModel>(
                         AllSignatures.Where(sign => sign.Page == _currentPage));
                }
            }

            // Re-evaluates the page commands, whose CanExecute depends on the counter and page
            // count that just changed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Resolves the cloud document for the current template and downloads it to a local path.
        /// The busy indicator is shown only while the download runs. A cancelled download leaves
        /// the path null, so that case falls into the reset branch like a missing document.
        /// </summary>
        private async Task GetFileFromCloud(CancellationToken token)
        {
            _downloadRequest = await GetDownloadRequest(token);
            string documentPath = null;

            if (_downloadRequest != null && !string.IsNullOrWhiteSpace(_downloadRequest.Identifier))
            {
                AddIsBusy();

                try
                {
                    var customQueue = new CustomQueueRequest()
                    {
                        HideDownloadedDocumentOnUI = true
                    };

                    // The download is flagged to stay hidden on the UI; the returned local path is
                    // then opened as a Spire document.
                    documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = _downloadRequest.Identifier, EtxId = "GLAS00000065" }, customQueue, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

            }

            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                ContractDocument = new Document(documentPath);
                InitialiseNewDocument(ContractDocument);
            }
            else
            {
                ContractDocument = null;
                // The page count is zeroed here because InitialiseNewDocument does not change it
                // for a null document. This disables both page commands.
                _contractPageCount = 0;
                PageImageSource = null;
                InitialiseNewDocument(null);
                if (Signatures != null)
                {
                    // Signatures is cleared explicitly because DisplayPageNumber skips rebuilding
                    // it when there are no pages.
                    Signatures.Clear();
                }
            }
        }

        /// <summary>
        /// Searches for inserted crew contract template documents whose key matches _templateId and
        /// uses the first result. It stores that result in _downloadResponse. It returns null when
        /// nothing is found or the search is cancelled.
        /// </summary>
        private async Task<CloudDocumentDownloadRequest> GetDownloadRequest(CancellationToken token)
        {
            CloudDocumentSearchRequest request = new CloudDocumentSearchRequest()
            {
                MatchedIdentifiers = new List<string>() { _templateId },
                DocumentCategories = new List<DocumentCategory>() { DocumentCategory.CrewContractTemplate },
                Status = CloudUploadStatus.Inserted,
                FieldValue = _templateId,
                FieldInfo = new EvraTo.DataServices.Shared.Contracts.Common.FieldInfo(CloudDocumentFieldIndex.DocumentKeyNameValue)
            };


            List<CloudDocumentSearchResponse> documents = new List<CloudDocumentSearchResponse>();
            try
            {
                documents = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(request, token);
            }
            catch (OperationCanceledException) { }

            if (documents != null && documents.Any())
            {
                _downloadResponse = documents.FirstOrDefault();

                if (_downloadResponse != null)
                {
                    return new CloudDocumentDownloadRequest() { Identifier = _downloadResponse.CloudDocumentIdentifier };
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a crew box (SignerType 0) on the current page at 30,30 with a size of 150 by 50. It
        /// does nothing until Signatures exists, meaning a page has been displayed with
        /// AllSignatures set. The same instance goes into both lists.
        /// </summary>
        private void AddCrewSignature()
        {
            if (Signatures == null)
            {
                return;
            }
            var signature = new CrewContractTemplateSignatureMapViewModel(new CrewContractTemplateSignatureMap(), NavigationContext)
            {
                Page = _currentPage,
                SignerType = 0,
                X = 30,
                Y = 30,
                Width = 150,
                Height = 50
            };
            AllSignatures.Add(signature);
            RaisedOnAddingSignature();
            Signatures.Add(signature);
        }

        /// <summary>
        /// Same as AddCrewSignature except that SignerType is 1.
        /// </summary>
        private void AddManagerSignature()
        {
            if (Signatures == null)
            {
                return;
            }
            var signature = new CrewContractTemplateSignatureMapViewModel(new CrewContractTemplateSignatureMap(), NavigationContext)
            {
                Page = _currentPage,
                SignerType = 1,
                X = 30,
                Y = 30,
                Width = 150,
                Height = 50
            };
            AllSignatures.Add(signature);
            RaisedOnAddingSignature();
            Signatures.Add(signature);
        }

        /// <summary>
        /// Replaces AllSignatures with view models wrapping the template's stored maps. It then
        /// redisplays the current page so Signatures shows the stored boxes for that page. It must
        /// run after RefreshAsync, because that method resets AllSignatures to an empty list.
        /// </summary>
        public void GetSignatureMappingDetails(CrewContractTemplateMain data)
        {
            var signatures = data.CrewContractTemplateSignatureMaps.Select(x => new CrewContractTemplateSignatureMapViewModel(x, NavigationContext));
            AllSignatures = signatures.ToList();
            DisplayPageNumber(_currentPage);
        }

        private void RemoveSelectedSignature(object signatureToRemove)
        {
            // Arguments that are not signature view models are ignored. The last argument is kept
            // in _selectedSignature so Cleanup can release it.
            _selectedSignature = signatureToRemove as CrewContractTemplateSignatureMapViewModel;
            if (Signatures != null && Signatures.Any() && AllSignatures != null && AllSignatures.Any() && _selectedSignature != null)
            {
                Signatures.Remove(_selectedSignature);
                AllSignatures.Remove(_selectedSignature);
                // The same callback as for adding is raised, so the owner is told about removals
                // too.
                RaisedOnAddingSignature();
            }

        }
        /// <summary>
        /// Updates CanUserPreviewSignatures only when settings were loaded. After a cancellation,
        /// the previous value stays.
        /// </summary>
        private async Task InitialiseGlobalSettings()
        {
            GlobalSettings globalSetting = null;

            AddIsBusy();

            try
            {
                globalSetting = await VMService.UserSessionData.GetGlobalSettings();
            }

            catch (OperationCanceledException)
            {

            }

            finally
            {
                RemoveIsBusy();
            }

            if (globalSetting != null)
            {
                // Copies the global setting that controls whether contract template signatures may
                // be previewed.
                CanUserPreviewSignatures = globalSetting.PreviewContractTemplateSignature;
            }
        }
        #endregion

        #region Base Implementation

        /// <summary>
        /// Acts only on ContractTemplateWrapper parameters. If the wrapper has no entity, the
        /// previous template id is reused.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {

            if (parameter is ContractTemplateWrapper)
            {
                var templateDetails = parameter as ContractTemplateWrapper;
                if (templateDetails != null && templateDetails.Entity != null)
                {
                    _templateId = templateDetails.Entity.Identifier;
                }
                // AllSignatures must be non-null before the download. Only then does the display
                // step inside GetFileFromCloud build a Signatures collection, and the add commands
                // need that collection.
                AllSignatures = new List<CrewContractTemplateSignatureMapViewModel>();
                await GetFileFromCloud(GetCurrentCancellationToken());
                await InitialiseGlobalSettings();
            }
        }

        /// <summary>
        /// Reading each command property creates the command if needed, so CanExecute is re-queried
        /// for the page, add-crew and remove commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {

            if (NextPageCommand != null)
            {
                NextPageCommand.RaiseCanExecuteChanged();
            }

            if (PreviousPageCommand != null)
            {
                PreviousPageCommand.RaiseCanExecuteChanged();
            }

            if (AddCrewSignCommand != null)
            {
                AddCrewSignCommand.RaiseCanExecuteChanged();
            }
            if (RemoveSignatureCommand != null)
            {
                RemoveSignatureCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Wraps the optional OnAddSignature callback so that the add and remove paths work with or
        /// without an owner attached.
        /// </summary>
        private void RaisedOnAddingSignature()
        {
            if (OnAddSignature != null)
            {
                OnAddSignature();
            }
        }
        /// <summary>
        /// Unregisters first so no later document message reaches this instance. It then releases
        /// the lists, rendered pages, document and commands, and detaches the owner's callback.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<Document>>(this, OnDocumentChanged);

            if (AllSignatures != null)
            {
                AllSignatures.Clear();
                AllSignatures = null;
            }
            if (_selectedSignature != null)
            {
                // Only the signature last passed to the remove command gets its own Cleanup call
                // here.
                _selectedSignature.Cleanup();
                _selectedSignature = null;
            }
            if (Signatures != null)
            {
                Signatures.Clear();
                Signatures = null;
            }

            if (_contractPageImages != null)
            {
                _contractPageImages.Clear();
                _contractPageImages = null;
            }

            _downloadRequest = null;
            _downloadResponse = null;
            PageImageSource = null;
            if (_signatures != null)
            {
                _signatures.Cleanup();
                _signatures.Clear();
                _signatures = null;
            }

            if (PageImageSource != null)
            {
                PageImageSource = null;
            }

            if (ContractDocument != null)
            {
                ContractDocument = null;
            }

            _addManagerSignCommand = null;
            _addCrewSignCommand = null;
            _previousPageCommand = null;
            _nextPageCommand = null;
            _sendSignatureRequestCommand = null;
            OnAddSignature = null;

            base.Cleanup();
        }
        #endregion
    }
}
