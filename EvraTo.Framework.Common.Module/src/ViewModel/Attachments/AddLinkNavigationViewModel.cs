/*
 * Drives the dialog for adding or editing a link attachment, which is either a typed web or UNC
 * address or a file chosen through the document manager, optionally with a PDF page or bookmark
 * mark. RefreshAsync reads the navigation parameters, loads the category list, and builds
 * LinkDetail in one of three ways: fetched by id, cloned from a passed document, or new. Replies
 * from the explorer and bookmark dialogs come back through messenger channels keyed by this
 * instance's ID and fill in LinkDetail. The Add command either hands the link back to the parent
 * over the messenger or, when IsFinalSave is set, saves it through the document API. Cleanup
 * undoes the registrations and the PropertyChanged subscription made on the way in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.View.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Document;

namespace EvraTo.Framework.Common.Module.ViewModel.Attachments
{
    public partial class AddLinkNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        private bool _isCancel, _isAuditLog, _isCategoryVisible, _isFinalSave;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;
        private DocumentDetailViewModel _linkDetail;
        private List<SubModuleCategory> _documentCategoryTypes;
        /// <summary>
        /// These are the default button and bookmark labels; OnDocumentSelected and DeleteBookmark
        /// put the bookmark label back to this same text, and an edit opened by document id
        /// switches the button to "Save".
        /// </summary>
        private string _saveButtonLabel = "Add", _bookmarkDisplayString = "Mark Page/Bookmark", _parentId, _childItemId;
        private AttachmentParameters _parameters;
        private bool _hasDocumentManagerLinking, _isWebLinkSelected, _isDocManSelected;
        private DocumentManagerFileContent _docManFileContent;
        private bool _isDocManTypePdf;
        private RelayCommand _addCommand, _navigateToBookmarkDialogCommand, _deleteBookmarkCommand, _testLinkCommand, _documentHierarchyExplorerCommand;
        #endregion
        
        #region Properties

        public RelayCommand AddCommand
        {
            get
            {
                // The command is built on first access and rebuilt after Cleanup nulls the field;
                // CanAddLink keeps it disabled until LinkDetail exists and the navigation context
                // is dirty.
                return _addCommand ?? (_addCommand = new RelayCommand(AddLink, CanAddLink));
            }
        }

        public RelayCommand NavigateToBookmarkDialogCommand
        {
            get
            {
                // Its CanExecute is a permission check, not a check that a file is selected;
                // NavigateToBookmarkDialog does nothing when no document manager file has been
                // picked.
                return _navigateToBookmarkDialogCommand ?? (_navigateToBookmarkDialogCommand = new RelayCommand(NavigateToBookmarkDialog, CanNavigateToBookmarkDialog));
            }
        }

        public RelayCommand DeleteBookmarkCommand
        {
            get
            {
                return _deleteBookmarkCommand ?? (_deleteBookmarkCommand = new RelayCommand(DeleteBookmark));
            }
        }

        public RelayCommand TestLinkCommand
        {
            get
            {
                return _testLinkCommand ?? (_testLinkCommand = new RelayCommand(TestLink, CanTestLink));
            }
        }

        public RelayCommand DocumentHierarchyExplorerCommand
        {
            get
            {
                return _documentHierarchyExplorerCommand ?? (_documentHierarchyExplorerCommand = new RelayCommand(DocumentHierarchyExplorer, CanDocumentHierarchyExplorer));
            }
        }
        #endregion

        /// <summary>
        /// Both registrations use tokens prefixed with this instance's ID, so only replies aimed at
        /// this dialog reach the handlers; Cleanup unregisters them with the same tokens.
        /// </summary>
        public AddLinkNavigationViewModel() : base("Add Link", "Add Link")
        {
            Messenger.Default.Register<DocumentManagerFileContent>(this, ID + "MapDocumentFile", OnDocumentSelected);
            Messenger.Default.Register<DocManFileMarkDetails>(this, ID + "BookmarkPdfDocument", OnPdfBookmarked);

            if (IsInDesignMode)
            {
                LinkDetail = new DocumentDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    Title = "Google Link",
                    WebAddress = "https://www.google.com",
                    Description = "Google Link"
                };
            }


        }

        #region BaseViewModel Methods
        /// <summary>
        /// The parameter must be a dictionary holding the keys "Parameters", "DocumentId",
        /// "SelectedDocument", "ParentNavigationIdKey" and "ChildItemNavigationIdKey", because the
        /// indexer throws on a missing key; a null or non-dictionary parameter only re-evaluates
        /// the commands.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> paramDictionary = parameter as Dictionary<string, object>;
                if (paramDictionary != null)
                {
                    Parameters = (AttachmentParameters)paramDictionary["Parameters"];
                    _isAuditLog = Parameters?.IsAuditLog ?? false;
                    // A null Parameters is tolerated here as on the line above.
                    HasDocumentManagerLinking = Parameters?.HasDocumentManagerLinking ?? false;
                    string documentId = (string)paramDictionary["DocumentId"];
                    DocumentDetail document = (DocumentDetail)paramDictionary["SelectedDocument"];
                    ParentId = (string)paramDictionary["ParentNavigationIdKey"];
                    ChildItemId = (string)paramDictionary["ChildItemNavigationIdKey"];
                    if (Parameters != null)
                    {
                        // The fresh token is created here, before the category fetch, because
                        // visibility and category selection below depend on the fetch result.
                        ReleaseCurrentCancelationToken();
                        CancellationToken token = CreateCurrentCancelationToken();
                        await Task.WhenAll(GetAttachmentCategoryTypes(Parameters.DocumentSubModule, Parameters.ExcludeDctId, token));
                        // The picker shows only when no category is preset and there is a real
                        // choice: with DctId empty and three categories it is visible, while with
                        // a single category it stays hidden and that category is assigned below.
                        _isCategoryVisible = string.IsNullOrWhiteSpace(Parameters.DctId) && (DocumentCategoryTypes != null && DocumentCategoryTypes.Count > 1);
                        RaisePropertyChanged(() => IsCategoryVisible);

                        if (DocumentCategoryTypes != null)
                        {
                            if (DocumentCategoryTypes.Count == 1)
                            {
                                // When only one category remains after exclusions, it becomes the
                                // link's category so the user never has to pick it.
                                Parameters.DctId = DocumentCategoryTypes.FirstOrDefault().DctId;
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(Parameters.DctId))
                                {
                                    SubModuleCategory selectdCategory = DocumentCategoryTypes.FirstOrDefault(x => x.DctId == Parameters.DctId);
                                    if (selectdCategory != null)
                                    {
                                        Parameters.DctId = selectdCategory.DctId;
                                    }
                                }

                            }
                        }
                        _isFinalSave = Parameters.IsFinalSave;
                    }

                    // There are three ways in: an id with no document object is fetched from the
                    // server and labelled "Save", a passed document is cloned for editing, and
                    // anything else starts a new link owned by ParentId.
                    if (!string.IsNullOrWhiteSpace(documentId) && (document == null))
                    {
                        await SetDocumentDetailsForEditAsync(documentId);
                        SaveButtonLabel = "Save";
                    }
                    else if (document != null)
                    {
                        SetDocumentDetailsForEdit(document);
                    }
                    else
                    {
                        LinkDetail = new DocumentDetailViewModel(NavigationContext, Parameters, ParentId, false);
                        SetDocumentType();
                        LinkDetail.AddValidationRules();
                        LinkDetail.SetStartMarkDirty();
                    }
                    if (LinkDetail != null)
                    {
                        // This subscription lets each edit to the link re-run the CanExecute
                        // checks; Cleanup removes it again.
                        LinkDetail.PropertyChanged += new PropertyChangedEventHandler(LinkDetail_PropertyChanged);
                    }

                    IsWebLinkSelected = true;
                }
                RaisePropertyChanged(() => IsFinalSave);
            }
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            if (_testLinkCommand != null)
            {
                _testLinkCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Document Manager Logic

        /// <summary>
        /// Fills the link from a file chosen in the document manager. For a file named "Manual" of
        /// type ".pdf", the title becomes "Manual.pdf" and IsDocManTypePdf turns on. Files of type
        /// ".url" get one document type code and all other files get another. Any earlier page or
        /// bookmark mark is dropped, because it belonged to the previous file.
        /// </summary>
        private void OnDocumentSelected(DocumentManagerFileContent content)
        {
            if (_linkDetail != null && content != null)
            {
                _docManFileContent = content;
                bool isUrl = !string.IsNullOrWhiteSpace(content.FileType) && content.FileType == ".url";
                _linkDetail.Title = content.Name + content.FileType;
                _linkDetail.DmfId = content.Id;
                _linkDetail.DocumentType = isUrl ? 2 : 3;
                IsDocManTypePdf = content.FileType == EnumsHelper.GetKeyValue(DocumentFileType.PDF);
                _linkDetail.SetFileName(content.FilePath);
                _linkDetail.FilePath = content.FilePath;
                _linkDetail.IsNewDocument = true;
                _linkDetail.FileAttributeDetails = null;
                BookmarkDisplayString = "Mark Page/Bookmark";
            }
        }
        #endregion

        #region Attachment Logic

        /// <summary>
        /// Loads the categories for the sub-module and removes the excluded ids; for example,
        /// categories A, B and C with the exclusion list [B] leave A and C. Every path assigns a
        /// list, and a cancelled or empty fetch gives an empty one, so callers never see null after
        /// this returns.
        /// </summary>
        private async Task GetAttachmentCategoryTypes(SubModule subModule, List<string> excludeDctIds, CancellationToken token)
        {
            List<SubModuleCategory> categories = null;
            AddIsBusy();
            try
            {
                SubModuleCategoryRequest request = new SubModuleCategoryRequest()
                {
                    SubModuleId = EnumsHelper.GetKeyValue(subModule)
                };
                categories = await VMService.DataService.SSMarineDocumentAPI.GetSubModuleCategory(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (categories != null && categories.Any())
            {
                if (excludeDctIds != null && excludeDctIds.Any())
                {
                    DocumentCategoryTypes = categories.Where(x => !excludeDctIds.Contains(x.DctId)).ToList();
                }
                else
                {
                    DocumentCategoryTypes = categories.ToList();
                }
            }
            else
            {
                DocumentCategoryTypes = new List<SubModuleCategory>();
            }
        }

        /// <summary>
        /// Loads the document to edit by its id. A null result, whether not found or cancelled,
        /// shows an error and closes the dialog.
        /// </summary>
        private async Task SetDocumentDetailsForEditAsync(string documentId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            DocumentDetail document = null;
            AddIsBusy();
            try
            {
                document = await VMService.DataService.SSMarineDocumentAPI.GetDocumentByDatId(documentId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (document != null)
            {
                LinkDetail = new DocumentDetailViewModel(document, NavigationContext, false);
                SetDocumentType();
                LinkDetail.AddValidationRules();
                LinkDetail.SetStartMarkDirty();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Document not found.");
                CloseAfterSave();
            }
            Title = "Edit Link";
        }

        private void SetDocumentDetailsForEdit(DocumentDetail document)
        {
            if (document != null)
            {

                // The editor gets a copy, so changes made in the dialog do not touch the caller's
                // DocumentDetail object.
                LinkDetail = new DocumentDetailViewModel(GetCloneDocumentDetailsForEdit(document), NavigationContext, Parameters, ParentId, false);
                SetDocumentType();
                LinkDetail.AddValidationRules();
                LinkDetail.SetStartMarkDirty();
            }
            Title = "Edit Link";
        }

        /// <summary>
        /// Copies only the properties listed into a new DocumentDetail; any property left off this
        /// list keeps the default of a new instance in the edited copy.
        /// </summary>
        private DocumentDetail GetCloneDocumentDetailsForEdit(DocumentDetail document)
        {
            return new DocumentDetail()
            {
                IsNewDocument = document.IsNewDocument,
                CloudDocumentStatus = document.CloudDocumentStatus,
                CloudFileName = document.CloudFileName,
                CategoryName = document.CategoryName,
                ThbId = document.ThbId,
                CreatedOn = document.CreatedOn,
                FilePath = document.FilePath,
                UniqueIdentifier = document.UniqueIdentifier,
                EttId = document.EttId,
                IsDeleted = document.IsDeleted,
                RequiredToSync = document.RequiredToSync,
                Originator = document.Originator,
                Description = document.Description,
                Title = document.Title,
                SourceId = document.SourceId,
                SsmId = document.SsmId,
                DctId = document.DctId,
                VesId = document.VesId, //Ship id
                DatId = document.DatId,
                DocumentType = document.DocumentType,
                WebAddress = document.WebAddress
            };
        }


        /// <summary>
        /// The dirty check means an untouched new or edited link cannot be added.
        /// </summary>
        private bool CanAddLink()
        {
            return LinkDetail != null && NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Nothing happens unless validation passes. Without final save, the parent gets a fresh
        /// view model over the same entity, set in the parent navigation context, on "AddDocument"
        /// or "EditDocument" plus ParentId; both messages carry ChangeTypes.Add. With final save,
        /// SaveLinkDetail stores the link and closes the dialog only if the save succeeds.
        /// </summary>
        private void AddLink()
        {
            if (LinkDetail.Validate())
            {
                if (!IsFinalSave)
                {
                    if (LinkDetail.IsNew)
                    {
                        string navigationContextId = NavigationContext != null ? NavigationContext.ID : string.Empty;
                        Messenger.Default.Send(new EntityChangedMessage<DocumentDetailViewModel>(new DocumentDetailViewModel(LinkDetail.Entity, NavigationContext.ParentNavigationContext, Parameters, ParentId, true), ChangeTypes.Add, navigationContextId), "AddDocument" + ParentId);
                    }
                    else
                    {
                        // Edits are addressed to ChildItemId when it is set, otherwise to this
                        // context's ID.
                        string navigationContextId = !string.IsNullOrWhiteSpace(ChildItemId) ? ChildItemId : (NavigationContext != null ? NavigationContext.ID : string.Empty);
                        Messenger.Default.Send(new EntityChangedMessage<DocumentDetailViewModel>(new DocumentDetailViewModel(LinkDetail.Entity, NavigationContext.ParentNavigationContext, Parameters, ParentId, true), ChangeTypes.Add, navigationContextId), "EditDocument" + ParentId);
                    }
                    CloseAfterSave();
                }
                else
                {
                    SaveLinkDetail();
                }
            }
        }

        private bool CanTestLink()
        {
            return LinkDetail != null && !string.IsNullOrWhiteSpace(LinkDetail.WebAddress);
        }


        private void TestLink()
        {
            if (LinkDetail != null)
            {
                if (!string.IsNullOrWhiteSpace(LinkDetail.WebAddress))
                {
                    String webLink = LinkDetail.WebAddress;
                    if (webLink.StartsWith(@"\"))
                    {
                        Uri uncUri;
                        if (!Uri.TryCreate(webLink, UriKind.Absolute, out uncUri) || !uncUri.IsUnc)
                        {
                            return;
                        }
                    }
                    else
                    {
                        Uri webUri;
                        if (!TryCreateHttpUri(webLink, out webUri) && !TryCreateHttpUri("http://" + webLink, out webUri))
                        {
                            return;
                        }
                        // AbsoluteUri is the normalised form of the address, so the launched text
                        // may differ slightly from what was typed.
                        webLink = webUri.AbsoluteUri;
                    }
                    StartProcessInBackground(webLink);
                }
            }
        }

        /// <summary>
        /// Only the http and https schemes pass, so absolute addresses with any other scheme are
        /// never launched from the non-UNC branch.
        /// </summary>
        private static bool TryCreateHttpUri(string link, out Uri uri)
        {
            return Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Starts the address on a worker thread so the UI is not blocked while the shell opens it.
        /// A Win32Exception is swallowed and the task yields null.
        /// </summary>
        private Task<Process> StartProcessInBackground(string weblink)
        {

            return Task<Process>.Factory.StartNew(() =>
            {
                Process process = null;
                try
                {
                    process = Process.Start(weblink);
                }
                catch (System.ComponentModel.Win32Exception) { }
                return process;
            });
        }


        /// <summary>
        /// Saves the single link through the API and asks for the saved data to be fetched again.
        /// On success it alerts, sends LinkDetail itself on "RefreshAttachments" plus ParentId, and
        /// closes. A failed or cancelled save shows an error and keeps the dialog open, so the user
        /// can retry.
        /// </summary>
        private async Task SaveLinkDetail()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<List<DocumentDetail>> savedDocuments = null;
            AddIsBusy();
            try
            {
                SaveDocumentRequest request = new SaveDocumentRequest()
                {
                    saveObject = new List<DocumentDetail>() { LinkDetail.Entity },
                    isAuditLog = _isAuditLog,
                    refetchAfterSave = true
                };
                savedDocuments = await VMService.DataService.SSMarineDocumentAPI.SaveDocumentDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (savedDocuments != null && savedDocuments.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Success! This link has been saved.");
                Messenger.Default.Send(new EntityChangedMessage<DocumentDetailViewModel>(LinkDetail, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty), "RefreshAttachments" + ParentId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save link.");
            }
        }

        #endregion

        #region DM Linking

        /// <summary>
        /// Opens the document hierarchy explorer when the document manager module is open to the user.
        /// </summary>
        private async void DocumentHierarchyExplorer()
        {
            await NavigateToDocumentHierarchyExplorerDialog();
        }

        /// <summary>
        /// The dialog is opened with this instance's ID, the same prefix that the "MapDocumentFile"
        /// registration listens on.
        /// </summary>
        private async Task NavigateToDocumentHierarchyExplorerDialog()
        {
            bool isDMAccess = await CheckDMModuleAccess();
            if (isDMAccess)
            {
                VMService.ModuleNavigationService.Common.NavigateToDocumentHierarchyExplorerDialog(NavigationContext, ID);
            }
            else
            {
                VMService.DialogService.Alert("You do not have access to document manager module.");
            }
        }
        
        /// <summary>
        /// The module list is fetched only while it is missing or empty, so after the first
        /// non-empty result later checks are answered from memory.
        /// </summary>
        private async Task<bool> CheckDMModuleAccess()
        {
            if (_moduleList == null || !_moduleList.Any())
            {
                await GetModuleList();
            }
            // A failed or cancelled fetch leaves _moduleList null, which counts as no access.
            return _moduleList != null && _moduleList.Any(x => x.ModuleName == "DocumentManager");
        }

        public async Task GetModuleList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region WebLink/Document Type

        /// <summary>
        /// A web link gets the WebLink type and loses its DmfId, so a previously chosen document
        /// manager file is not kept with it; otherwise the type is WebDocument.
        /// </summary>
        private void SetDocumentType()
        {
            if (_linkDetail != null)
            {
                _linkDetail.DocumentType = _isWebLinkSelected ? Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.WebLink)) : Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.WebDocument));
                if (_linkDetail.DocumentType == Convert.ToInt32(EnumsHelper.GetKeyValue(DocumentType.WebLink)))
                {
                    _linkDetail.DmfId = null;
                }
            }
        }
        #endregion

        #region Pdf Bookmark

        /// <summary>
        /// Permission comes from a fixed security key looked up through the module service.
        /// </summary>
        private bool CanNavigateToBookmarkDialog()
        {
            return VMService.ModuleService.GetSecurityKey(null, "3C6A618B-CC46-485D-AEC8-6452E7EE6029").Permission;
        }

        private void NavigateToBookmarkDialog()
        {
            // In edit mode this stays null until a file is chosen again in the explorer, so the
            // dialog cannot be opened for a link that was only loaded.
            if (_docManFileContent != null)
            {
                DocumentManagerParameter parameters = new DocumentManagerParameter
                {
                    EttId = _docManFileContent.EttId,
                    DmcId = _docManFileContent.DmcId,
                    FileName = _docManFileContent.DisplayName,
                    FileVersionNumber = _docManFileContent.VersionNumber,
                    IsBookmarkEditable = true,
                    IsPageNoEditable = true,
                    FileType = _docManFileContent.FileType,
                    FileAttributeDetails = _linkDetail != null ? _linkDetail.FileAttributeDetails : null,
                    ParentId = ID
                };
                VMService.ModuleNavigationService.DocumentManager.NavigateToBookmarkPdfDocumentDialog(NavigationContext, parameters);
            }
        }

        private void OnPdfBookmarked(DocManFileMarkDetails fileAttributeDetails)
        {
            if (fileAttributeDetails != null && _linkDetail != null)
            {
                _linkDetail.FileAttributeDetails = fileAttributeDetails;
                SetBookmarkDisplayString();
            }
        }

        /// <summary>
        /// A page number takes priority over a bookmark title: page 5 with the title "Intro" shows
        /// "Selected Page Number - 5". If there is neither a positive page nor a non-blank title,
        /// the label is left as it was.
        /// </summary>
        private void SetBookmarkDisplayString()
        {
            if (_linkDetail.FileAttributeDetails != null)
            {
                if (_linkDetail.FileAttributeDetails.BookmarkedPageNumber > 0)
                {
                    BookmarkDisplayString = string.Format("Selected Page Number - {0}", _linkDetail.FileAttributeDetails.BookmarkedPageNumber);
                }
                else if (!string.IsNullOrWhiteSpace(_linkDetail.FileAttributeDetails.BookmarkedTitle))
                {
                    BookmarkDisplayString = string.Format("Selected Bookmark - {0}", _linkDetail.FileAttributeDetails.BookmarkedTitle);
                }
            }
        }

        /// <summary>
        /// Removes the mark from the link and restores the default label.
        /// </summary>
        private void DeleteBookmark()
        {
            if (_linkDetail != null)
            {
                _linkDetail.FileAttributeDetails = null;
                BookmarkDisplayString = "Mark Page/Bookmark";
            }
        }
        #endregion

        #region Clean Up
        /// <summary>
        /// After a final save, the link view model is cleaned up and released. Otherwise only its
        /// dirty flag is cleared, and the object is kept. The category list is released only after
        /// a final save. The command fields are nulled so any later access builds new commands.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<DocumentManagerFileContent>(this, ID + "MapDocumentFile", OnDocumentSelected);
            Messenger.Default.Unregister<DocManFileMarkDetails>(this, ID + "BookmarkPdfDocument", OnPdfBookmarked);
            if (LinkDetail != null)
            {
                LinkDetail.PropertyChanged -= new PropertyChangedEventHandler(LinkDetail_PropertyChanged);
            }
            if ((IsFinalSave && LinkDetail != null) || _isCancel)
            {
                LinkDetail.Cleanup();
                LinkDetail = null;
            }
            else if (LinkDetail != null)
            {
                LinkDetail.ClearIsDirty();
            }
            if (IsFinalSave)
            {
                if (_documentCategoryTypes != null)
                {
                    _documentCategoryTypes.Clear();
                    _documentCategoryTypes = null;
                }
            }
            if(_parameters != null)
            {
                _parameters = null;
            }
            if (_docManFileContent != null)
            {
                _docManFileContent = null;
            }
            if(_moduleList != null)
            {
                _moduleList = null;
            }
            _navigateToBookmarkDialogCommand = null;
            _deleteBookmarkCommand = null;
            _addCommand = null;
            _testLinkCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// RefreshAsync writes the field behind this property directly and raises the notification
        /// itself, so the setter is not the only way the value changes.
        /// </summary>
        public bool IsCategoryVisible
        {
            get { return _isCategoryVisible; }
            set
            {
                _isCategoryVisible = value;
                RaisePropertyChanged(() => IsCategoryVisible);
            }
        }

        public bool IsFinalSave
        {
            get { return _isFinalSave; }
            set
            {
                _isFinalSave = value;
                RaisePropertyChanged(() => IsFinalSave);
            }
        }

        /// <summary>
        /// The setter does not move the PropertyChanged subscription; RefreshAsync attaches it and
        /// Cleanup detaches it from whichever instance is current then.
        /// </summary>
        public DocumentDetailViewModel LinkDetail
        {
            get { return _linkDetail; }
            set
            {
                _linkDetail = value;
                RaisePropertyChanged(() => LinkDetail);
            }
        }

        public List<SubModuleCategory> DocumentCategoryTypes
        {
            get { return _documentCategoryTypes; }
            set
            {
                _documentCategoryTypes = value;
                RaisePropertyChanged(() => DocumentCategoryTypes);
            }
        }

        public string SaveButtonLabel
        {
            get { return _saveButtonLabel; }
            set
            {
                _saveButtonLabel = value;
                RaisePropertyChanged(() => SaveButtonLabel);
            }
        }

        public AttachmentParameters Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
                RaisePropertyChanged(() => Parameters);
            }
        }

        public bool HasDocumentManagerLinking
        {
            get { return _hasDocumentManagerLinking; }
            set
            {
                _hasDocumentManagerLinking = value;
                RaisePropertyChanged(() => HasDocumentManagerLinking);
            }
        }

        /// <summary>
        /// RefreshAsync sets this to true only after LinkDetail is built, so SetDocumentType reads
        /// its earlier value during refresh.
        /// </summary>
        public bool IsWebLinkSelected
        {
            get { return _isWebLinkSelected; }
            set
            {
                _isWebLinkSelected = value;
                RaisePropertyChanged(() => IsWebLinkSelected);
            }
        }

        public bool IsDocManTypePdf
        {
            get { return _isDocManTypePdf; }
            set
            {
                _isDocManTypePdf = value;
                RaisePropertyChanged(() => IsDocManTypePdf);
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

        public string ChildItemId
        {
            get { return _childItemId; }
            set
            {
                _childItemId = value;
                RaisePropertyChanged(() => ChildItemId);
            }
        }

        public string BookmarkDisplayString
        {
            get { return _bookmarkDisplayString; }
            set
            {
                _bookmarkDisplayString = value;
                RaisePropertyChanged(() => BookmarkDisplayString);
            }
        }

        /// <summary>
        /// The explorer can be opened only once a link exists for the chosen file to fill in.
        /// </summary>
        private bool CanDocumentHierarchyExplorer()
        {
            return LinkDetail != null;
        }

        /// <summary>
        /// An edit to the link refreshes whether it can be added or tested.
        /// </summary>
        private void LinkDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
    }
}
