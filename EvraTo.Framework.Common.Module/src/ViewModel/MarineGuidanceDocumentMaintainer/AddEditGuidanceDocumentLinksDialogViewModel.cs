/*
 * Backs a dialog that adds, edits, views and saves the guidance documents and web links of one
 * marine document category type. Refresh copies the navigation parameter into private fields,
 * builds the document collection from them on first use and reloads it. It then starts loading the
 * current user and the category header in parallel without awaiting them. The add and edit
 * commands open further dialogs, passing the collection's ID, the header entity and the user's
 * display name; edits report back through UpdateAttachments or UpdateSelectedDocument, which
 * change the selected row. Saving uploads the collection, closes the dialog and sends true to
 * recipients registered under the parent ID.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.MarineDocumentMaintainer;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Models.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer
{
    public partial class AddEditGuidanceDocumentLinksDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// The category type whose documents are shown. When it is blank or whitespace, both the
        /// header load and saving do nothing.
        /// </summary>
        private string _documentCategoryTypeId;
        private string _subModuleId;
        private DocumentCategory _documentCategory;
        private string _sourceId;
        /// <summary>
        /// Taken from the navigation parameter. It is the Messenger token after saving and the
        /// ParentId given to the upload view, whereas the link dialogs receive the collection's ID
        /// instead.
        /// </summary>
        private string _parentId;
        private MarineDocumentMaintainerNavigationParameter _navigationParameters;
        private string _etxId;
        /// <summary>
        /// Loaded asynchronously and only outside view mode. It stays null until the load finishes,
        /// so dialogs opened before then get a null UserName.
        /// </summary>
        private User _currentUser;
        private DocumentDetailCollectionViewModel _guidanceDocLinksCollection;
        private MarineDocumentMaintainerResponseViewModel _documentCategoryHeader;
        /// <summary>
        /// Read at call time by the Can* methods and by the CanDeleteFunc lambdas. The lambdas
        /// capture this instance, not a copy of the flag, so later changes reach every row.
        /// </summary>
        private bool _isViewMode;
        private RelayCommand _addAttachmentCommand;
        private RelayCommand _addLinkCommand;
        private RelayCommand _editLinkCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _viewSelectedCommand;
        private RelayCommand<DocumentDetailViewModel> _viewCommand;
        #endregion
        #region Properties

        /// <summary>
        /// Set through MvvmLight's Set, which notifies only when the reference changes. Cleanup
        /// clears the backing field directly, with no notification.
        /// </summary>
        public DocumentDetailCollectionViewModel GuidanceDocLinksCollection
        {
            get { return _guidanceDocLinksCollection; }
            set { Set(() => this.GuidanceDocLinksCollection, ref _guidanceDocLinksCollection, value); }
        }

        /// <summary>
        /// Null until GetCategoryHeader succeeds. Every reader falls back to null for CategoryName
        /// and Entity.
        /// </summary>
        public MarineDocumentMaintainerResponseViewModel DocumentCategoryHeader
        {
            get { return _documentCategoryHeader; }
            set { Set(() => this.DocumentCategoryHeader, ref _documentCategoryHeader, value); }
        }

        /// <summary>
        /// The setter raises no CanExecuteChanged itself, so command states follow a change only
        /// after RaiseCommandChanges.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => this.IsViewMode, ref _isViewMode, value);
            }
        }

        public RelayCommand AddAttachmentCommand
        {
            get
            {
                // Created on first access and kept until Cleanup clears the field; the next access
                // after that builds a new command.
                return _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachment, CanAddAttachment));
            }
        }

        public RelayCommand AddLinkCommand
        {
            get
            {
                return _addLinkCommand ?? (_addLinkCommand = new RelayCommand(AddLink, CanAddLink));
            }
        }

        public RelayCommand EditLinkCommand
        {
            get
            {
                return _editLinkCommand ?? (_editLinkCommand = new RelayCommand(EditLink, CanEditLink));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveLinks, CanSaveLink));
            }
        }

        public RelayCommand ViewSelectedCommand
        {
            get
            {
                return _viewSelectedCommand ?? (_viewSelectedCommand = new RelayCommand(ViewSelectedLinks, CanViewSelectedLink));
            }
        }

        /// <summary>
        /// Has no CanExecute predicate, so it is always enabled, and it receives the row to view as
        /// its parameter.
        /// </summary>
        public RelayCommand<DocumentDetailViewModel> ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand<DocumentDetailViewModel>(ViewLinks));
            }
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// Order matters. The parameters must be stored before InitializeAttachments reads
        /// _subModuleId and the other fields, and the collection must exist before
        /// RefreshAttachments reloads it.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            InitializeAttachments();
            RefreshAttachments();
        }

        /// <summary>
        /// Only commands already created are notified. A command not yet created evaluates its
        /// predicate when it is first built and queried.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }

            if (_addLinkCommand != null)
            {
                _addLinkCommand.RaiseCanExecuteChanged();
            }

            if (_editLinkCommand != null)
            {
                _editLinkCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_viewCommand != null)
            {
                _viewCommand.RaiseCanExecuteChanged();
            }

            if (_viewSelectedCommand != null)
            {
                _viewSelectedCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A parameter of another type sets _navigationParameters to null but leaves the other
        /// fields and the title as they were.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            _navigationParameters = parameter as MarineDocumentMaintainerNavigationParameter;
            if (_navigationParameters != null)
            {
                _parentId = _navigationParameters.ParentId;
                _documentCategoryTypeId = _navigationParameters.DocumentCategoryTypeId;
                _subModuleId = _navigationParameters.SubModuleId;
                _sourceId = _navigationParameters.SourceId;
                _documentCategory = _navigationParameters.DocumentCategory;
                _etxId = _navigationParameters.EtxId;
                IsViewMode = _navigationParameters.IsViewMode;
                // Called last because it reads IsViewMode, set just above, and dereferences
                // _navigationParameters, which is non-null only inside this branch.
                SetTitle();
            }
        }
        /// <summary>
        /// Creates the list of the category's guidance documents once; the rows can be deleted
        /// unless the dialog only views them.
        /// </summary>
        private void InitializeAttachments()
        {
            // Only the first Refresh builds the collection. Later refreshes keep it, and with it
            // the parameter values it was built with.
            if (_guidanceDocLinksCollection == null)
            {
                // _subModuleId is mapped to an enum item name for that key value and parsed into a
                // SubModule. Enum.Parse throws if the looked-up name is null or not a SubModule
                // member.
                GuidanceDocLinksCollection = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    DocumentSubModule = (SubModule)Enum.Parse(typeof(SubModule), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(SubModule), _subModuleId)),
                    Category = _documentCategory,
                    SourceId = _sourceId,
                    DctId = _documentCategoryTypeId,
                    IsFinalSave = false,
                    EtxId = _etxId,
                    CanDeleteFunc = x => !_isViewMode,
                });
            }
        }

        /// <summary>
        /// Starts the asynchronous save and returns at once, without waiting for the upload, the
        /// close or the message.
        /// </summary>
        private void SaveLinks()
        {
            var task = SaveGuidanceDocLinks();
        }

        /// <summary>
        /// CanViewSelectedLink enables this command only while a row is selected, so SelectedItem
        /// is non-null when it runs through the command.
        /// </summary>
        private void ViewSelectedLinks()
        {
            ViewLinks(_guidanceDocLinksCollection.SelectedItem);
        }

        /// <summary>
        /// View mode wins over edit mode. With both flags true the title is View; with neither it
        /// is Add.
        /// </summary>
        private void SetTitle()
        {
            Title = IsViewMode ? "View" : (_navigationParameters.IsEditMode ? "Edit" : "Add");
        }

        /// <summary>
        /// Reloads the existing collection synchronously, then starts the user and header loads
        /// without waiting for them.
        /// </summary>
        private void RefreshAttachments()
        {
            if (_guidanceDocLinksCollection != null)
            {
                _guidanceDocLinksCollection.Refresh();
            }
            var t = RefreshAsync();
        }

        private async Task RefreshAsync()
        {
            var cancelToken = GetCurrentCancellationToken();
            // Both loads share one cancellation token and run concurrently; the task completes
            // when both have finished.
            await Task.WhenAll(GetUserDetails(cancelToken), GetCategoryHeader(cancelToken));
        }

        private async Task GetUserDetails(CancellationToken cancelToken)
        {
            // In view mode no user is loaded and _currentUser keeps its previous value. Every
            // dialog that sends the user name has a command disabled in view mode.
            if (!_isViewMode)
            {
                // AddIsBusy is paired with RemoveIsBusy in finally, so the busy count drops on
                // success, on cancellation and on any other exception.
                AddIsBusy();
                try
                {
                    _currentUser = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (OperationCanceledException)
                {
                    // ignore
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// A cancelled load returns before the header is touched, and a null result also leaves the
        /// previous header in place.
        /// </summary>
        private async Task GetCategoryHeader(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_documentCategoryTypeId))
            {
                AddIsBusy();
                MarineDocumentMaintainerResponse result = null;

                try
                {
                    result = await VMService.DataService.MaintainerService.GetMarineDocumentCategoryDataById(_documentCategoryTypeId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignore
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    DocumentCategoryHeader = new MarineDocumentMaintainerResponseViewModel(result, NavigationContext);
                }
            }
        }

        private bool CanAddAttachment()
        {
            return !_isViewMode;
        }

        private void AddAttachment()
        {
            // Passes the collection's ID, file filter and cloud extension details so the
            // attachment dialog works against this collection. The header and user name may be
            // null if their loads have not finished.
            if(_guidanceDocLinksCollection != null)
            {
                VMService.ModuleNavigationService.Common.NavigateToAddAttachmentGuidanceDocDialogView(NavigationContext,
                    new MarineDocumentMaintainerNavigationParameter() {  FileFilter = _guidanceDocLinksCollection.Parameters != null ? _guidanceDocLinksCollection.Parameters.FileFilter : null,
                    ParentId = _guidanceDocLinksCollection.ID, DocumentCategoryTypeId = _documentCategoryTypeId, 
                    DocumentCategoryHeader = _documentCategoryHeader != null ? _documentCategoryHeader.Entity : null, 
                    UserName = _currentUser != null ? _currentUser.UserDisplayName : null,
                    CloudEntityExtensionDetails = _guidanceDocLinksCollection.CloudEntityExtensionDetails});
            }
        }

        private bool CanAddLink()
        {
            return !_isViewMode;
        }

        /// <summary>
        /// Unlike EditLink, it passes no UpdateAction, so the link dialog reports nothing back to
        /// this view model through the parameter.
        /// </summary>
        private void AddLink()
        {
            if (_guidanceDocLinksCollection != null)
            {
                VMService.ModuleNavigationService.Common.NavigateToAddLinkGuidanceDocDialogView(NavigationContext,
                    new MarineDocumentMaintainerNavigationParameter()
                    {
                        ParentId = _guidanceDocLinksCollection.ID,
                        DocumentCategoryHeader = _documentCategoryHeader != null ? _documentCategoryHeader.Entity : null,
                        DocumentCategoryTypeId = _documentCategoryTypeId,
                        UserName = _currentUser != null ? _currentUser.UserDisplayName : null
                    }
                );
            }
        }

        /// <summary>
        /// Ignores view mode, so viewing stays available in view mode as long as a row is selected.
        /// </summary>
        private bool CanViewSelectedLink()
        {
            return _guidanceDocLinksCollection != null && _guidanceDocLinksCollection.SelectedItem != null;
        }

        /// <summary>
        /// A row with a blank DmfId and a web address that is not editable opens in the upload
        /// view, with the add button hidden. Any other row opens through its own ViewFileCommand.
        /// For example, a row with a non-blank DmfId always goes to ViewFileCommand.
        /// </summary>
        private void ViewLinks(DocumentDetailViewModel selectedDoc)
        {
            if (string.IsNullOrWhiteSpace(selectedDoc.DmfId) && !selectedDoc.IsWebAddressEditable)
            {
                // The upload view gets this dialog's parent, sub-module, source and category
                // fields plus the row's entity, but no UpdateAction, so nothing it does comes back
                // here.
                MarineDocumentMaintainerNavigationParameter param = new MarineDocumentMaintainerNavigationParameter()
                {
                    ParentId = _parentId,
                    SubModuleId = _subModuleId,
                    DocumentCategoryTypeId = _documentCategoryTypeId,
                    SourceId = _sourceId,
                    DocumentCategory = _documentCategory,
                    PopupTitle = DocumentCategoryHeader != null ? DocumentCategoryHeader.CategoryName : null,
                    EtxId = "GLAS00000129",
                    Document = selectedDoc.Entity,
                    HideAddButton = true,
                };

                VMService.ModuleNavigationService.Common.NavigateToUploadGuidanceDocumentView(NavigationContext, param);
            }
            else
            {
                selectedDoc.ViewFileCommand.Execute(null);
            }
        }

        /// <summary>
        /// Requires edit mode and a selected row. EditLink depends on this because it dereferences
        /// SelectedItem without a null check.
        /// </summary>
        private bool CanEditLink()
        {
            return !_isViewMode && GuidanceDocLinksCollection != null && GuidanceDocLinksCollection.SelectedItem != null;
        }

        private void EditLink()
        {
            // The link dialog edits in place through UpdateSelectedDocument and gets the
            // collection's ID as ParentId. The upload view reports a document list through
            // UpdateAttachments and gets _parentId.
            if(GuidanceDocLinksCollection.SelectedItem.DocumentType.HasValue) // IsLink
            {
                VMService.ModuleNavigationService.Common.NavigateToAddLinkGuidanceDocDialogView(NavigationContext,
                    new MarineDocumentMaintainerNavigationParameter()
                    {
                        ParentId = _guidanceDocLinksCollection.ID,
                        SelectedDocumentEntity = GuidanceDocLinksCollection.SelectedItem.Entity,
                        IsViewMode = false,
                        IsEditMode = true,
                        UpdateAction = UpdateSelectedDocument,
                        DocumentCategoryHeader = DocumentCategoryHeader != null ? DocumentCategoryHeader.Entity : null,
                        UserName = _currentUser != null ? _currentUser.UserDisplayName : null
                    }
                );
            }
            else // IsFileUpload
            {
                MarineDocumentMaintainerNavigationParameter param = new MarineDocumentMaintainerNavigationParameter()
                {
                    ParentId = _parentId,
                    SubModuleId = _subModuleId,
                    DocumentCategoryTypeId = _documentCategoryTypeId,
                    SourceId = _sourceId,
                    DocumentCategory = _documentCategory,
                    PopupTitle = DocumentCategoryHeader != null ? DocumentCategoryHeader.CategoryName : null,
                    EtxId = "GLAS00000129",
                    Document = GuidanceDocLinksCollection.SelectedItem.Entity,
                    UpdateAction = UpdateAttachments,
                    FileFilter = GuidanceDocLinksCollection.Parameters != null ? GuidanceDocLinksCollection.Parameters.FileFilter : null,
                    DocumentCategoryHeader = _documentCategoryHeader != null ? _documentCategoryHeader.Entity : null,
                    UserName = _currentUser != null ? _currentUser.UserDisplayName : null
                };

                VMService.ModuleNavigationService.Common.NavigateToUploadGuidanceDocumentView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Applies the upload view's result list to the collection. For example, a list holding one
        /// deleted entry with a DatId and one entry not deleted flags the edited row as deleted and
        /// dirty, then appends one new row and selects it.
        /// </summary>
        private void UpdateAttachments(object documentList)
        {
            // Input that is not a List<DocumentDetail>, or arriving while no row is selected, is
            // ignored.
            if(documentList != null && documentList is List<DocumentDetail> && GuidanceDocLinksCollection.SelectedItem != null)
            {
                var docList = documentList as List<DocumentDetail>;
                var editedItem = GuidanceDocLinksCollection.SelectedItem;
                foreach(var doc in docList)
                {
                    if(doc.IsDeleted)
                    {
                        if(string.IsNullOrWhiteSpace(doc.DatId))
                        {
                            // Each deleted entry removes or flags the item that was selected when
                            // the upload view reported back, even after new entries are added below.
                            GuidanceDocLinksCollection.Remove(editedItem);
                        }
                        else
                        {
                            // Rows with a DatId are kept but flagged, so CanSaveLink counts them
                            // as dirty and the save includes the deletion.
                            editedItem.IsDeleted = true;
                            editedItem.AddIsDirty();
                        }
                    }
                    else
                    {
                        var selectedItem = doc;
                        // Built with the same attachment parameters the collection uses, plus this
                        // view model's ID and true. The row's CanDeleteFunc also reads _isViewMode
                        // at call time.
                        DocumentDetailViewModel doc_vm = new DocumentDetailViewModel(selectedItem, NavigationContext, new AttachmentParameters()
                        {
                            DocumentSubModule = (SubModule)Enum.Parse(typeof(SubModule), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(SubModule), _subModuleId)),
                            Category = _documentCategory,
                            SourceId = _sourceId,
                            DctId = _documentCategoryTypeId,
                            IsFinalSave = false,
                            EtxId = _etxId,
                            CanDeleteFunc = x => !_isViewMode,
                        }, ID, true);

                        _guidanceDocLinksCollection.Add(doc_vm);
                        // The new entry becomes the selection; later deleted entries in the
                        // same list still act on the item selected beforehand.
                        _guidanceDocLinksCollection.SelectedItem = doc_vm;
                        _guidanceDocLinksCollection.SelectedItem.SetDocumentFileType();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the edited link's fields onto the selected row instead of replacing it, so the
        /// row keeps its place and its DatId. CreatedBy comes from the current user, not from the
        /// returned document, and is null if the user was not loaded.
        /// </summary>
        private void UpdateSelectedDocument(object document)
        {
            if(document != null && document is DocumentDetail && GuidanceDocLinksCollection.SelectedItem != null)
            {
                var doc = document as DocumentDetail;
                GuidanceDocLinksCollection.SelectedItem.Title = doc.Title;
                GuidanceDocLinksCollection.SelectedItem.DmfId = doc.DmfId;
                GuidanceDocLinksCollection.SelectedItem.DocumentType = doc.DocumentType;
                GuidanceDocLinksCollection.SelectedItem.SetFileName(doc.FilePath);
                GuidanceDocLinksCollection.SelectedItem.IsNewDocument = doc.IsNewDocument;
                GuidanceDocLinksCollection.SelectedItem.FileAttributeDetails = doc.FileAttributeDetails;
                GuidanceDocLinksCollection.SelectedItem.WebAddress = doc.WebAddress;
                GuidanceDocLinksCollection.SelectedItem.Description = doc.Description;
                GuidanceDocLinksCollection.SelectedItem.CreatedOn = doc.CreatedOn;
                GuidanceDocLinksCollection.SelectedItem.CreatedBy = _currentUser != null ? _currentUser.UserDisplayName : null;
                GuidanceDocLinksCollection.SelectedItem.DocumentFileType = doc.DocumentFileType;
                // Raised after DmfId, DocumentType and WebAddress have changed, so bindings
                // re-read IsWebAddressEditable from the new values.
                GuidanceDocLinksCollection.SelectedItem.RaiseIsWebAddressEditableProperty();
            }
        }

        /// <summary>
        /// True when any row lacks a DatId or is dirty. For example, an empty collection, or rows
        /// that all have DatIds and none dirty, keeps Save disabled.
        /// </summary>
        private bool CanSaveLink()
        {
            return _guidanceDocLinksCollection != null && _guidanceDocLinksCollection.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty);
        }

        private async Task SaveGuidanceDocLinks()
        {
            // Repeats the CanSaveLink test and also needs a category type id. When nothing is new
            // or changed, the method neither uploads nor closes the dialog.
            if(!string.IsNullOrWhiteSpace(_documentCategoryTypeId) && _guidanceDocLinksCollection != null && _guidanceDocLinksCollection.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
            {
                AddIsBusy();
                try
                {
                    await _guidanceDocLinksCollection.UploadAttachments(null, _documentCategoryTypeId, DocumentCategory.Guidance_Document, null);
                }
                catch (OperationCanceledException)
                {
                    // ignore
                }
                finally
                {
#pragma warning disable S1905
                    RemoveIsBusy();
#pragma warning restore S1905
                }

                // Also reached after a cancelled upload, so the dialog closes and the message goes
                // out even then. Any other exception skips both.
                CloseAfterSave();
                // Recipients registered for bool messages with _parentId as token learn that the
                // save finished.
                Messenger.Default.Send(true, _parentId);
            }
        }

        private bool CanDeleteDocument(object x)
        {
            return !_isViewMode;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Cleans each row before the collection, then the header, and drops the commands so the
        /// next access rebuilds them. The next Refresh then builds a new collection because the
        /// field is null.
        /// </summary>
        public override void Cleanup()
        {
            if (_navigationParameters != null)
            {
                _navigationParameters = null;
            }
            if (_guidanceDocLinksCollection != null)
            {
                if (_guidanceDocLinksCollection.Any())
                {
                    _guidanceDocLinksCollection.ForEach(x => x.Cleanup());
                }
                _guidanceDocLinksCollection.Cleanup();
                _guidanceDocLinksCollection = null;
            }
            if (_documentCategoryHeader != null)
            {
                _documentCategoryHeader.Cleanup();
                _documentCategoryHeader = null;
            }
            _addAttachmentCommand = null;
            _addLinkCommand = null;
            _editLinkCommand = null;
            _viewCommand = null;
            _viewSelectedCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// These setters write the same fields Refresh fills from navigation. They raise
        /// PropertyChanged on every assignment, even an unchanged one, unlike the Set-based
        /// properties above.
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

        /// <summary>
        /// Changing this after the first Refresh does not reach the existing collection, which took
        /// its value when built; only rows made later in UpdateAttachments read the new value.
        /// </summary>
        public string SubModuleId
        {
            get { return _subModuleId; }
            set
            {
                _subModuleId = value;
                RaisePropertyChanged(() => SubModuleId);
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

        /// <summary>
        /// Also the Messenger token used once saving completes.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Copied into the parameters of new rows in UpdateAttachments. ViewLinks and EditLink give
        /// the upload view a fixed EtxId instead.
        /// </summary>
        public string EtxId
        {
            get { return _etxId; }
            set
            {
                _etxId = value;
                RaisePropertyChanged(() => EtxId);
            }
        }
    }
}
