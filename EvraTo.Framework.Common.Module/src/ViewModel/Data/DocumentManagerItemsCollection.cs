/*
 * Holds the folder and file rows of a document manager listing and provides the commands, context
 * menu and selection flags that a view binds to. RefreshAsync clears the rows and queries the API
 * with the stored search request. It wraps each result in a row view model whose selection and
 * busy callbacks lead back into this collection. Each item selection change re-runs the CanExecute
 * checks. These combine how many rows of which kind are selected, security keys read from the
 * module service, and folder-security flags that compare the logged-in user's roles with the
 * selected folder's mapped roles. Most actions open navigation dialogs with a
 * DocumentManagerParameter. Deletion instead fetches counts, asks for confirmation, calls the
 * delete API and refreshes; a messenger registration on ID plus RefreshPage triggers outside
 * refreshes until Cleanup removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Module.ViewModel.DocumentManager;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using DocumentManagerRoleMappingDetail = EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail;


namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class DocumentManagerItemsCollection : SpecialisedObservableCollection<OfficeDocManDirectoryResponseViewModel>
    {
        /// <summary>
        /// Invoked through RaiseOnSelectionChanged after an item selection change or a select-all
        /// change, once command states have been re-evaluated. A null delegate is skipped.
        /// </summary>
        public Action OnSelectionChanged;
        /// <summary>
        /// These two are fired next to this collection's own AddIsBusy and RemoveIsBusy calls.
        /// Their raisers are also handed to every row built in RefreshAsync, so busy work started
        /// by a row reaches the same listener.
        /// </summary>
        public Action OnAddIsBusyCalled;
        public Action OnRemoveIsBusyCalled;
        /// <summary>
        /// Receives the selected folder row when a double click lands on a single selected folder;
        /// a single selected file goes to the viewer instead.
        /// </summary>
        public Action<OfficeDocManDirectoryResponseViewModel> OnFolderDoubleClicked;
        /// <summary>
        /// Called at the end of RefreshAsync, after rows are added and flags recomputed, whether or
        /// not the query returned anything.
        /// </summary>
        public Action OnRefreshComplete;


        #region |   Fields  |

        /// <summary>
        /// The current query. Its FolderId must be non-blank before add file, create Word document
        /// and the add-file dropdown can be enabled, and RefreshAsync loads nothing while it is
        /// null.
        /// </summary>
        DocumentManagerSearchRequest _searchRequest;
        /// <summary>
        /// Set only by the parentId constructor. EditFileMeta, EditDocument, Publish and the folder
        /// dialogs pass it on, and MoveItem falls back to ID when it is blank.
        /// </summary>
        string _parentId;

        /// <summary>
        /// Passed on as FolderName by EditDocument.
        /// </summary>
        string _selectedFolderName;
        /// <summary>
        /// Filled by GetCurrentUser from the session data. CheckLoggedInUserHasFolderSecurity
        /// compares its Roles with the selected folder's mapped role identifiers.
        /// </summary>
        User _user;
        /// <summary>
        /// Result of the last CheckLoggedInUserHasFolderSecurity run; it gates upload new version,
        /// edit properties, move, manage, edit document and publish. It starts false, so those
        /// commands stay disabled until GetFolderMappedRoles has run.
        /// </summary>
        bool _loggedInUserHasFolderSecurity = false;
        /// <summary>
        /// Gates add file, create Word document, delete and the add-file dropdown. It starts false,
        /// and while it is false those checks return false.
        /// </summary>
        bool _selectedTreeFolderSecurity = false;

        #endregion


        #region |   Properties  |

        /// <summary>
        /// Read-only to the view. UpdateIsSelectAllFlag recomputes it from the rows, and
        /// OnIsSelectAllChanged pushes it down to every row.
        /// </summary>
        bool _isSelectAll;
        public bool IsSelectAll { get { return _isSelectAll; } }

        /// <summary>
        /// The row that UploadNewVersion, EditFileMeta, ManageFolder, ViewFolder, EditDocument,
        /// ViewFileAsync and GetFolderMappedRoles act on. Those methods read this field rather than
        /// scanning the IsSelected rows.
        /// </summary>
        OfficeDocManDirectoryResponseViewModel _selectedEntity;
        public OfficeDocManDirectoryResponseViewModel SelectedEntity { get { return _selectedEntity; } }

        /// <summary>
        /// CloseManageMenuButton sets this to false and raises the change before the add, create
        /// and edit-properties dialogs and the viewer open.
        /// </summary>
        bool _isManageMenuButtonOpen = false;
        public bool IsManageMenuButtonOpen
        {
            get { return _isManageMenuButtonOpen; }
        }

        /// <summary>
        /// Recomputed on every read. RaiseCommandChanges raises its change so the binding reads it
        /// again after the selection moves.
        /// </summary>
        public bool IsManageButtonEnabled
        {
            get
            {
                return this.Any(i => i.IsSelected);
            }
        }

        /// <summary>
        /// Holds the last menu built, so Cleanup can clean it up.
        /// </summary>
        SpecialisedObservableCollection<MenuItem> _contextMenu;
        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            get
            {
                // Each read builds a new menu from the current selection and permissions.
                // OnItemSelectionChanged raises this property's change so the view fetches a new
                // menu.
                return _contextMenu = GetContextMenu();
            }
        }

        /// <summary>
        /// Role mappings that GetFolderMappedRoles fetches for the selected entity's folder; they
        /// are also copied onto that entity.
        /// </summary>
        List<DocumentManagerRoleMappingDetail> _selectedItemFolderMappedRoles;
        public List<DocumentManagerRoleMappingDetail> SelectedItemFolderMappedRoles
        {
            get { return _selectedItemFolderMappedRoles; }
        }

        /// <summary>
        /// Recomputed in RaiseCommandChanges with the same condition as CanAddFile, then announced
        /// through IsAddFileDropdownEnable.
        /// </summary>
        bool _isAddFileDropdownEnable = false;

        public bool IsAddFileDropdownEnable
        {
            get { return _isAddFileDropdownEnable; }
        }

        bool _isControlledFolder = false;
        public bool IsControlledFolder
        {
            get { return _isControlledFolder; }
            // Raises the change on every set, even when the value is unchanged, so each refresh
            // announces it again.
            set
            {
                _isControlledFolder = value;
                RaisePropertyChanged(() => IsControlledFolder);
            }
        }
        #endregion


        #region |   Commands    |

        /// <summary>
        /// Each command property below creates its RelayCommand on first read and caches it.
        /// RaiseCommandChanges notifies only commands whose fields are already non-null, so a
        /// command that was never read is not touched.
        /// </summary>
        RelayCommand _addFileCommand;
        public RelayCommand AddFileCommand
        {
            get
            {
                return _addFileCommand ?? (_addFileCommand = new RelayCommand(AddFile, CanAddFile));
            }
        }

        RelayCommand _createWordDocumentCommand;
        public RelayCommand CreateWordDocumentCommand
        {
            get
            {
                return _createWordDocumentCommand ?? (_createWordDocumentCommand = new RelayCommand(CreateWordDocument, CanCreateWordDocument));
            }
        }

        RelayCommand _editFileMetaCommand;
        public RelayCommand EditFileMetaCommand
        {
            get
            {
                return _editFileMetaCommand ?? (_editFileMetaCommand = new RelayCommand(EditFileMeta, CanEditFileMeta));
            }
        }

        RelayCommand _moveItemCommand;
        public RelayCommand MoveItemCommand
        {
            get
            {
                return _moveItemCommand ?? (_moveItemCommand = new RelayCommand(MoveItem, CanMoveItem));
            }
        }

        RelayCommand _deleteItemsCommand;
        public RelayCommand DeleteItemsCommand
        {
            get
            {
                return _deleteItemsCommand ?? (_deleteItemsCommand = new RelayCommand(DeleteItems, CanDeleteItems));
            }
        }

        RelayCommand _manageFolderCommand;
        public RelayCommand ManageFolderCommand
        {
            get
            {
                return _manageFolderCommand ?? (_manageFolderCommand = new RelayCommand(ManageFolder, CanManageFolder));
            }
        }

        RelayCommand _viewFolderCommand;
        public RelayCommand ViewFolderCommand
        {
            get
            {
                return _viewFolderCommand ?? (_viewFolderCommand = new RelayCommand(ViewFolder, CanViewFolder));
            }
        }

        RelayCommand _uploadNewVersionCommand;
        public RelayCommand UploadNewVersionCommand
        {
            get
            {
                return _uploadNewVersionCommand ?? (_uploadNewVersionCommand = new RelayCommand(UploadNewVersion, CanUploadNewVersion));
            }
        }

        RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            get
            {
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
            }
        }

        RelayCommand _doubleClickCommand;
        public RelayCommand DoubleClickCommand
        {
            get
            {
                return _doubleClickCommand ?? (_doubleClickCommand = new RelayCommand(DoubleClick, CanDoubleClick));
            }
        }

        RelayCommand _downloadItemsCommand;
        public RelayCommand DownloadItemsCommand
        {
            get
            {
                return _downloadItemsCommand ?? (_downloadItemsCommand = new RelayCommand(DownloadItems, CanDownloadItems));
            }
        }

        RelayCommand _editDocumentCommand;
        public RelayCommand EditDocumentCommand
        {
            get
            {
                return _editDocumentCommand ?? (_editDocumentCommand = new RelayCommand(EditDocument, CanEditDocument));
            }
        }

        RelayCommand _publishCommand;
        public RelayCommand PublishCommand
        {
            get
            {
                return _publishCommand ?? (_publishCommand = new RelayCommand(Publish, CanPublish));
            }
        }
        #endregion



        #region |   ctor    |

        public DocumentManagerItemsCollection(INavigationContext context)
            : base(context)
        {
            // Not awaited: the user loads in the background, and until it arrives the folder check
            // treats the user as unknown and denies access to role-restricted folders.
            GetCurrentUser();
            // The token joins ID with RefreshPage, so only messages sent with that token reach
            // OnPageRefresh. Cleanup removes the same registration.
            Messenger.Default.Register<bool>(this, ID + "RefreshPage", OnPageRefresh);
        }

        /// <summary>
        /// Chains to the first constructor, so user loading and the messenger registration happen
        /// before _parentId is stored. No search request is created on this path.
        /// </summary>
        public DocumentManagerItemsCollection(INavigationContext context, string parentId)
            : this(context)
        {
            _parentId = parentId;
        }

        /// <summary>
        /// Passes the initial rows to the base. Unlike the other constructors it also creates an
        /// empty search request, so the FolderId checks run against a blank folder rather than a
        /// null request.
        /// </summary>
        public DocumentManagerItemsCollection(INavigationContext context, List<OfficeDocManDirectoryResponseViewModel> items)
            : base(context, items)
        {
            GetCurrentUser();
            Messenger.Default.Register<bool>(this, ID + "RefreshPage", OnPageRefresh);
            InitialiseSearchRequest();
        }

        private void UpdateIsControlledFolderFlag()
        {
            // Only file rows count: a folder row with IsControlledFolder set does not turn the
            // flag on, and an empty list gives false.
            IsControlledFolder = this.Any(f => f.IsFile && f.IsControlledFolder);
        }

        /// <summary>
        /// Runs CanExecute again for every command created so far, then recomputes the add-file
        /// dropdown flag and announces it and IsManageButtonEnabled. It is called after a refresh,
        /// after selection changes and after roles load.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addFileCommand != null)
                _addFileCommand.RaiseCanExecuteChanged();

            if (_editFileMetaCommand != null)
                _editFileMetaCommand.RaiseCanExecuteChanged();

            if (_moveItemCommand != null)
                _moveItemCommand.RaiseCanExecuteChanged();

            if (_deleteItemsCommand != null)
                _deleteItemsCommand.RaiseCanExecuteChanged();

            if (_uploadNewVersionCommand != null)
                _uploadNewVersionCommand.RaiseCanExecuteChanged();

            if (_viewFileCommand != null)
                _viewFileCommand.RaiseCanExecuteChanged();

            if (_doubleClickCommand != null)
                _doubleClickCommand.RaiseCanExecuteChanged();

            if (_editDocumentCommand != null)
                _editDocumentCommand.RaiseCanExecuteChanged();

            if (_manageFolderCommand != null)
                _manageFolderCommand.RaiseCanExecuteChanged();

            if (_createWordDocumentCommand != null)
                _createWordDocumentCommand.RaiseCanExecuteChanged();

            if (_publishCommand != null)
                _publishCommand.RaiseCanExecuteChanged();

            if (_viewFolderCommand != null)
                _viewFolderCommand.RaiseCanExecuteChanged();

            //Add File Dropdown should be enabled when a folder is selected in tree view.
            _isAddFileDropdownEnable = _searchRequest != null && !string.IsNullOrWhiteSpace(_searchRequest.FolderId) && VMService.ModuleService.GetSecurityKey("DocumentManager", "6F7101E0-A5E9-49FB-93B7-6441ADB34A04").Permission && _selectedTreeFolderSecurity;

            RaisePropertyChanged(() => IsAddFileDropdownEnable);
            RaisePropertyChanged(() => IsManageButtonEnabled);
        }
        #endregion


        #region |   Commands Implementation |

        /// <summary>
        /// Needs at least one selected row of either kind, the delete security key and tree folder
        /// security. The per-folder role flag is not part of this condition.
        /// </summary>
        private bool CanDeleteItems()
        {
            return this.Any(i => i.IsSelected) && VMService.ModuleService.GetSecurityKey("DocumentManager", "0A415C42-794D-453C-8BE5-0CABE576F549").Permission && _selectedTreeFolderSecurity;
        }

        /// <summary>
        /// Splits the selection into folder ids (DmId) and file ids (DmfId); for example, two
        /// selected folders and one file give two dmIds and one dmfId. The returned task is not
        /// awaited, so the confirmation flow goes on after this handler returns.
        /// </summary>
        private void DeleteItems()
        {
            if (!this.Any(i => i.IsSelected))
                return;

            // Each ternary gives an empty list rather than null when no row of that kind is
            // selected; a files-only selection gives an empty dmIds list.
            List<string> dmIds = this.Any(i => i.IsSelected && !i.IsFile) ? (from i in this where i.IsSelected && !i.IsFile select i.DmId).ToList() : new List<string>();
            List<string> dmfIds = this.Any(i => i.IsSelected && i.IsFile) ? (from i in this where i.IsSelected && i.IsFile select i.DmfId).ToList() : new List<string>();

            Task _deleteItems = DeleteItemsAsync(dmIds, dmfIds);
        }

        private async Task DeleteItemsAsync(List<string> dmIds, List<string> dmfIds)
        {
            // Returns without a dialog when both lists are null or empty.
            if ((dmIds == null || !dmIds.Any()) && (dmfIds == null || !dmfIds.Any()))
            {
                return;
            }

            // The counts are fetched before the dialog so the message can state how many folders
            // and files the delete covers. A cancelled fetch gives null, and the message falls
            // back to the plain question.
            DocumentManagerFolderHierarchyDetail folderDetails = await GetDocumentManagerFolderHierarchyDetail(dmIds, dmfIds);

            string message = GetDeleteMessage(folderDetails);

            var dialogParameters = GetDeleteAlertDialogParameters(message);
            // Confirm only shows the dialog; the delete itself starts from this Closed callback.
            dialogParameters.Closed = shouldDelete => OnDeleteAlertClosed(shouldDelete, dmIds, dmfIds);
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Brackets the API call with the local busy count and the outside busy callbacks, and
        /// releases both in finally. Returns null when the request is null (both lists empty) or
        /// the call is cancelled; other exceptions are not caught here.
        /// </summary>
        private async Task<DocumentManagerFolderHierarchyDetail> GetDocumentManagerFolderHierarchyDetail(List<string> dmIds, List<string> dmfIds)
        {
            AddIsBusy();
            RaiseOnAddIsBusyCalled();

            var request = GetDocumentManagerFolderFileActionRequest(dmIds, dmfIds);
            DocumentManagerFolderHierarchyDetail response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.DocumentManagerAPI.GetDocumentManagerFolderHierarchyDetail(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                RaiseOnRemoveIsBusyCalled();
            }

            return response;
        }

        /// <summary>
        /// shouldDelete is nullable, and only an explicit true deletes; false and null both do
        /// nothing.
        /// </summary>
        private void OnDeleteAlertClosed(bool? shouldDelete, List<string> dmIds, List<string> dmfIds)
        {
            // The lists built before the dialog opened decide what is deleted, so a selection
            // change made in the meantime does not.
            if (shouldDelete == true)
            {
                var request = GetDocumentManagerFolderFileActionRequest(dmIds, dmfIds);
                // Not awaited. The success or failure alert and the refresh come from
                // DeleteDocumentManagerFolderHierarchy.
                Task _deleteFolderHierarchyAsync = DeleteDocumentManagerFolderHierarchy(request, "Folder/File deleted successfully.", "Failed to delete Folder/file.");
            }
        }

        /// <summary>
        /// Returns null when both lists are null or empty, which callers treat as a reason to skip
        /// the API call. If one list is null while the other has ids, the null list is passed
        /// through as null.
        /// </summary>
        private DocumentManagerFolderFileActionRequest GetDocumentManagerFolderFileActionRequest(List<string> dmIds, List<string> dmfIds)
        {
            if ((dmIds != null && dmIds.Any()) || (dmfIds != null && dmfIds.Any()))
            {
                return new DocumentManagerFolderFileActionRequest()
                {
                    FolderId = dmIds,
                    FileId = dmfIds
                };
            }
            return null;
        }

        private DialogParameters GetDeleteAlertDialogParameters(string message)
        {
            return new DialogParameters()
            {
                Content = message,
                OkButtonContent = "Delete",
                CancelButtonContent = "Cancel"
            };
        }

        /// <summary>
        /// Example: FolderCount 2 and FileCount 3 give the folder line, a line break, the file
        /// line, a blank line and then the question. FolderCount 0 with FileCount 4 puts only the
        /// file line before the blank line. With both at zero, only the question remains.
        /// </summary>
        private string GetDeleteMessage(DocumentManagerFolderHierarchyDetail details)
        {
            // A null detail, from a cancelled or skipped fetch, yields just the question without
            // counts.
            if (details == null)
                return "Are you sure you want to delete selected item(s)?";

            string message = "";
            if (details.FolderCount > 0 || details.FileCount > 0)
            {

                if (details.FolderCount > 0)
                {
                    message += "Total Folder(s) to be deleted: " + details.FolderCount;

                    // The break is added only when a file line will follow, so a folders-only
                    // message has no extra line before the blank line.
                    if (details.FileCount > 0)
                    {
                        message += " \n";
                    }
                }

                if (details.FileCount > 0)
                {
                    message += "Total File(s) to be deleted: " + details.FileCount;
                }

                message += "\n\n";
            }
            message += "Are you sure you want to delete selected item(s)?";

            return message;
        }

        /// <summary>
        /// Shows success only when the response is non-null and its Result is true. A null request,
        /// a cancelled call or a false result all show the failure text, and Refresh runs in every
        /// case, so the rows reload whether or not the delete succeeded.
        /// </summary>
        private async Task DeleteDocumentManagerFolderHierarchy(DocumentManagerFolderFileActionRequest request, string successMessage, string failureMessage)
        {
            AddIsBusy();
            RaiseOnAddIsBusyCalled();

            // Stays null when the request is null or the call is cancelled, which leads to the
            // failure alert below.
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> result = null;

            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.DocumentManagerAPI.DeleteDocumentManagerFolderHierarchy(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                RaiseOnRemoveIsBusyCalled();
            }

            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, successMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, failureMessage);
            }

            Refresh();
        }

        /// <summary>
        /// Messenger handler for the RefreshPage token; a false payload is ignored.
        /// </summary>
        void OnPageRefresh(bool shouldRefresh)
        {
            if (shouldRefresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Builds a new menu on each call, and nothing selected gives an empty menu. With one row
        /// selected, a file may get Edit Properties, Edit Document (only for .docx), Upload New
        /// Version, Publish and Download, a folder may get View Folder Details and Manage, and
        /// either may get Move and Delete. With several rows, only Download, Move and Delete are
        /// offered, and each entry also needs its security key.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> GetContextMenu()
        {
            SpecialisedObservableCollection<MenuItem> menuItems = new SpecialisedObservableCollection<MenuItem>(NavigationContext);

            if (this.Count(i => i.IsSelected) < 1)
                return menuItems;

            // Every entry is built up front and added only when its conditions pass. Each entry
            // carries its command, so a shown entry can still report that it cannot execute,
            // because the command's CanExecute adds the folder-security flags.
            var editProperty = new MenuItem("Edit Properties", "Edit File Properties", "EditGeometry", EditFileMetaCommand);
            var editDocument = new MenuItem("Edit Document", "Edit Document", "EditGeometry", EditDocumentCommand);
            var uploadNewVersion = new MenuItem("Upload New Version", "Upload New Version", "UpArrowGeometry", UploadNewVersionCommand);
            var publish = new MenuItem("Publish", "Publish", "MarkAsTAGeometry", PublishCommand);
            var view = new MenuItem("View", "View File", "ViewGeometry", ViewFileCommand);
            var move = new MenuItem("Move", "Move", "SendtoOfficeJobGeometry", MoveItemCommand);
            var download = new MenuItem("Download", "Download", "DownloadGeometry", DownloadItemsCommand);
            var delete = new MenuItem("Delete", "Edit", "DeleteGeometry", DeleteItemsCommand);
            var manageFolder = new MenuItem("Manage", "Manage", "OneCogGeometry", ManageFolderCommand);
            var viewFolder = new MenuItem("View Folder Details", "View Folder Details", "ViewGeometry", ViewFolderCommand);

            if (IsSingleItemSelected())
            {
                // IsSingleItemSelected guarantees exactly one selected row, so FirstOrDefault is
                // not null here.
                bool isFile = this.FirstOrDefault(i => i.IsSelected).IsFile;

                if (isFile)
                {
                    if (VMService.ModuleService.GetSecurityKey("DocumentManager", "42D69FA1-4D83-472F-BFFD-5999DFE73F2E").Permission)
                        menuItems.Add(editProperty);

                    // FileType is compared with the literal .docx, the same test CanEditDocument
                    // uses.
                    if (this.FirstOrDefault(i => i.IsSelected).FileType == ".docx")
                    {
                        if (VMService.ModuleService.GetSecurityKey("DocumentManager", "60E6E9A2-F1E9-48DD-BB91-9A6AFCD83B2A").Permission)
                            menuItems.Add(editDocument);
                    }
                }
                else
                {
                    if (VMService.ModuleService.GetSecurityKey("DocumentManager", "E1319E91-EF67-4D4A-88BE-2C61B0F9505A").Permission)
                        menuItems.Add(viewFolder);

                    if (VMService.ModuleService.GetSecurityKey("DocumentManager", "6345D034-A6A5-418A-8E91-DB0529552475").Permission)
                        menuItems.Add(manageFolder);
                }

                if (isFile && VMService.ModuleService.GetSecurityKey("DocumentManager", "82A61E07-A224-4B9B-B4C2-C0B8740E67D8").Permission)
                    menuItems.Add(uploadNewVersion);

                // The Publish entry depends only on the row being a file and on this key.
                // CanPublish applies the file type or draft status test on its own.
                if (isFile && VMService.ModuleService.GetSecurityKey("DocumentManager", "CA557E79-FCBE-4A70-A509-541863DF4325").Permission)
                    menuItems.Add(publish);

                if (isFile && VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission)
                    menuItems.Add(download);

                if (VMService.ModuleService.GetSecurityKey("DocumentManager", "AD5F58B4-88A2-470A-ADD4-CE5A2DD54E89").Permission)
                    menuItems.Add(move);

                if (VMService.ModuleService.GetSecurityKey("DocumentManager", "0A415C42-794D-453C-8BE5-0CABE576F549").Permission)
                    menuItems.Add(delete);

                return menuItems;
            }
            else
            {
                // OnlyMultipleFilesSelected is false when any folder is in the selection, so a
                // mixed selection of files and folders gets no Download entry here.
                if (OnlyMultipleFilesSelected() && VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission)
                    menuItems.Add(download);

                if (VMService.ModuleService.GetSecurityKey("DocumentManager", "AD5F58B4-88A2-470A-ADD4-CE5A2DD54E89").Permission)
                    menuItems.Add(move);

                if (VMService.ModuleService.GetSecurityKey("DocumentManager", "0A415C42-794D-453C-8BE5-0CABE576F549").Permission)
                    menuItems.Add(delete);

                return menuItems;
            }
        }

        /// <summary>
        /// Clears the rows with Reset before the query, so the list is empty during the call. It
        /// stays empty if the search request is null, the call is cancelled or the response is
        /// empty. Results are wrapped in row view models, then commands, the select-all flag and
        /// the controlled flag are recomputed before OnRefreshComplete runs.
        /// </summary>
        public async Task RefreshAsync()
        {
            Reset();
            AddIsBusy();
            RaiseOnAddIsBusyCalled();

            List<OfficeDocManDirectoryResponse> response = null;

            try
            {
                if (_searchRequest != null)
                {
                    response = await VMService.DataService.DocumentManagerAPI.GetFolderStructureForOfficeByFolderId(_searchRequest, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                RaiseOnRemoveIsBusyCalled();
            }

            if (response != null && response.Any())
            {
                // Each row gets OnItemSelectionChanged and both busy raisers, so selection and
                // busy changes at row level flow back through this collection.
                AddRange(response.Select<OfficeDocManDirectoryResponse, OfficeDocManDirectoryResponseViewModel>(r => new OfficeDocManDirectoryResponseViewModel(r, NavigationContext)
                {
                    OnSelectionChanged = OnItemSelectionChanged,
                    OnAddIsBusyCalled = RaiseOnAddIsBusyCalled,
                    OnRemoveIsBusyCalled = RaiseOnRemoveIsBusyCalled
                }));
            }

            // These run after the new rows are in place, because the CanExecute checks and both
            // flags read the current rows.
            RaiseCommandChanges();
            UpdateIsSelectAllFlag();
            UpdateIsControlledFolderFlag();

            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }


        /// <summary>
        /// The order is: the select-all flag first, then the commands and the dropdown flag, then
        /// the outside callback, and last ContextMenu, so the view rebuilds the menu for the new
        /// selection.
        /// </summary>
        private void OnItemSelectionChanged()
        {
            UpdateIsSelectAllFlag();
            RaiseCommandChanges();
            RaiseOnSelectionChanged();
            RaisePropertyChanged(() => ContextMenu);
        }


        private void UpdateIsSelectAllFlag()
        {
            // The Any check keeps an empty list from reading as all selected, since All returns
            // true for no elements. For example, three rows with two selected give false, and
            // three of three give true.
            _isSelectAll = this.Any() && this.All(i => i.IsSelected);
            RaisePropertyChanged(() => IsSelectAll);
        }

        /// <summary>
        /// Pushes the current _isSelectAll onto every row through ChangeSelection, then
        /// re-evaluates the commands and raises the selection callback. With no rows, only the last
        /// two steps run.
        /// </summary>
        private void OnIsSelectAllChanged()
        {
            if (this.Any())
            {
                this.ForEach(i => i.ChangeSelection(_isSelectAll));
            }

            RaiseCommandChanges();
            RaiseOnSelectionChanged();
        }


        /// <summary>
        /// These null-checked wrappers let events with no listener be skipped, including after
        /// Cleanup has cleared them.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        private void RaiseOnAddIsBusyCalled()
        {
            if (OnAddIsBusyCalled != null)
            {
                OnAddIsBusyCalled();
            }
        }

        private void RaiseOnRemoveIsBusyCalled()
        {
            if (OnRemoveIsBusyCalled != null)
            {
                OnRemoveIsBusyCalled();
            }
        }
        /// <summary>
        /// Stores the given request and changes it in place. EndDate moves to the last second of
        /// its day, so an end at 14:30 and an end at midnight both become 23:59:59 of that same
        /// day. A null request clears the stored one.
        /// </summary>
        public void SetSearchRequest(DocumentManagerSearchRequest searchRequest)
        {
            _searchRequest = searchRequest;

            if (_searchRequest != null && _searchRequest.EndDate.HasValue)
            {
                _searchRequest.EndDate = _searchRequest.EndDate.Value.Date.AddDays(1).AddSeconds(-1);
            }

            if (_searchRequest != null)
            {
                // HasViewAllFolderRights is set again from the security key on every call,
                // overwriting whatever the caller set.
                _searchRequest.HasViewAllFolderRights = VMService.ModuleService.GetSecurityKey("DocumentManager", "E2637212-CF4D-4A84-ACF5-C48BC754239E").Permission;
            }
        }

        /// <summary>
        /// Creates an empty request only when none exists; the list constructor calls it.
        /// </summary>
        private void InitialiseSearchRequest()
        {
            if (_searchRequest == null)
            {
                _searchRequest = new DocumentManagerSearchRequest();
            }
        }

        /// <summary>
        /// Returns the stored instance, including the EndDate and rights changes that
        /// SetSearchRequest made.
        /// </summary>
        public DocumentManagerSearchRequest GetSearchRequest()
        {
            return _searchRequest;
        }

        /// <summary>
        /// Needs exactly one selected file, its security key and the folder-role flag.
        /// </summary>
        private bool CanUploadNewVersion()
        {
            return IsSingleFileSelected() && VMService.ModuleService.GetSecurityKey("DocumentManager", "82A61E07-A224-4B9B-B4C2-C0B8740E67D8").Permission && _loggedInUserHasFolderSecurity;
        }

        /// <summary>
        /// Acts on _selectedEntity. ParentId is ID, the same value that forms the RefreshPage
        /// messenger token.
        /// </summary>
        private void UploadNewVersion()
        {
            if (_selectedEntity != null)
            {
                DocumentManagerParameter param = new DocumentManagerParameter()
                {
                    DMFId = _selectedEntity.DmfId,
                    ParentId = ID,
                    DMId = _selectedEntity.DmId
                };

                VMService.ModuleNavigationService.DocumentManager.NavigateUploadNewFileVersionDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// The order matters: the Can checks read _loggedInUserHasFolderSecurity, which
        /// GetFolderMappedRoles sets. Raising CanExecuteChanged only after the await lets the
        /// commands see the new value.
        /// </summary>
        private async Task OnSelectedEntityChangedAsync()
        {
            await GetFolderMappedRoles();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Uses the same condition that RaiseCommandChanges writes into the add-file dropdown flag.
        /// </summary>
        private bool CanAddFile()
        {
            return _searchRequest != null && !string.IsNullOrWhiteSpace(_searchRequest.FolderId) && VMService.ModuleService.GetSecurityKey("DocumentManager", "6F7101E0-A5E9-49FB-93B7-6441ADB34A04").Permission && _selectedTreeFolderSecurity;
        }
        /// <summary>
        /// Closes the manage drop-down and opens the add-file dialog for the folder in the search
        /// request, with ParentId set to ID.
        /// </summary>
        private void AddFile()
        {
            CloseManageMenuButton();

            if (_searchRequest != null)
            {
                DocumentManagerParameter param = new DocumentManagerParameter()
                {
                    DMId = _searchRequest.FolderId,
                    ParentId = ID
                };

                VMService.ModuleNavigationService.DocumentManager.NavigateAddFileDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Same form as CanAddFile, but with its own security key.
        /// </summary>
        private bool CanCreateWordDocument()
        {
            return _searchRequest != null && !string.IsNullOrWhiteSpace(_searchRequest.FolderId) && VMService.ModuleService.GetSecurityKey("DocumentManager", "C741AF58-CCD5-4656-89FC-0AD94A313644").Permission && _selectedTreeFolderSecurity;
        }

        /// <summary>
        /// Reuses the add-file dialog, with templates shown and the file types limited to the key
        /// value of the WORDX file type.
        /// </summary>
        private void CreateWordDocument()
        {
            CloseManageMenuButton();

            if (_searchRequest != null)
            {
                DocumentManagerParameter param = new DocumentManagerParameter()
                {
                    DMId = _searchRequest.FolderId,
                    ParentId = ID,
                    ShowTemplates = true,
                    FileTypes = new List<string> { EnumsHelper.GetKeyValue(Enumerations.FileType.WORDX) }
                };

                VMService.ModuleNavigationService.DocumentManager.NavigateAddFileDialogView(NavigationContext, param);
            }


        }

        /// <summary>
        /// Targets _selectedEntity's file in the search request's folder. ParentId is _parentId
        /// here, not ID, so it is null unless the parentId constructor was used.
        /// </summary>
        private void EditFileMeta()
        {
            CloseManageMenuButton();

            if (_selectedEntity != null && _searchRequest != null)
            {
                var param = new DocumentManagerParameter()
                {
                    DMId = _searchRequest.FolderId,
                    ParentId = _parentId,
                    DMFId = _selectedEntity.DmfId,
                    FileName = _selectedEntity.FolderFileName
                };

                VMService.ModuleNavigationService.DocumentManager.NavigateFilePropertiesDialogView(NavigationContext, param);
            }
        }

        private bool CanEditFileMeta()
        {
            return IsSingleFileSelected() && VMService.ModuleService.GetSecurityKey("DocumentManager", "42D69FA1-4D83-472F-BFFD-5999DFE73F2E").Permission && _loggedInUserHasFolderSecurity;
        }

        /// <summary>
        /// Sends folder ids and file ids separately, plus a parent folder id. That id is the DmId
        /// of the first selected file if any file is selected, otherwise the ParentId of the first
        /// selected row. For example, folder F with file X gives X's DmId, while folder F alone
        /// gives F's ParentId.
        /// </summary>
        private void MoveItem()
        {
            if (!this.Any(i => i.IsSelected))
                return;

            List<string> dmIds = this.Any(i => i.IsSelected && !i.IsFile) ? (from i in this where i.IsSelected && !i.IsFile select i.DmId).ToList() : new List<string>();
            List<string> dmfIds = this.Any(i => i.IsSelected && i.IsFile) ? (from i in this where i.IsSelected && i.IsFile select i.DmfId).ToList() : new List<string>();
            string parentDmId = this.Any(i => i.IsSelected && i.IsFile) ? this.FirstOrDefault(i => i.IsSelected && i.IsFile).DmId : this.FirstOrDefault(i => i.IsSelected).ParentId;

            var param = new DocumentManagerParameter()
            {
                ParentId = string.IsNullOrWhiteSpace(_parentId) ? ID : _parentId,
                ParentDmId = parentDmId,
                DmIds = dmIds,
                DmfIds = dmfIds
            };

            VMService.ModuleNavigationService.DocumentManager.NavigateMoveToAnotherDirectorDialog(NavigationContext, param);
        }

        /// <summary>
        /// Accepts any non-empty selection, whether it holds files, folders or both.
        /// </summary>
        private bool CanMoveItem()
        {
            return this.Any(i => i.IsSelected) && VMService.ModuleService.GetSecurityKey("DocumentManager", "AD5F58B4-88A2-470A-ADD4-CE5A2DD54E89").Permission && _loggedInUserHasFolderSecurity;
        }


        /// <summary>
        /// Needs exactly one selected folder, its security key and the folder-role flag.
        /// </summary>
        private bool CanManageFolder()
        {
            return IsSingleFolderSelected() && VMService.ModuleService.GetSecurityKey("DocumentManager", "6345D034-A6A5-418A-8E91-DB0529552475").Permission && _loggedInUserHasFolderSecurity;
        }
        private void ManageFolder()
        {
            if (_selectedEntity == null)
                return;

            var param = new DocumentManagerParameter()
            {
                ParentDmId = _selectedEntity.ParentId,
                DMId = _selectedEntity.DmId,
                ParentId = ID,
                OverviewParentId = _parentId
            };
            VMService.ModuleNavigationService.DocumentManager.NavigateAddEditFolderDialog(NavigationContext, param);
        }

        /// <summary>
        /// Unlike CanManageFolder, it does not require _loggedInUserHasFolderSecurity, so viewing
        /// needs only one selected folder and the security key.
        /// </summary>
        private bool CanViewFolder()
        {
            return IsSingleFolderSelected() && VMService.ModuleService.GetSecurityKey("DocumentManager", "E1319E91-EF67-4D4A-88BE-2C61B0F9505A").Permission;
        }
        /// <summary>
        /// Opens the same dialog as ManageFolder, with IsViewMode set.
        /// </summary>
        private void ViewFolder()
        {
            if (_selectedEntity == null)
                return;

            var param = new DocumentManagerParameter()
            {
                ParentDmId = _selectedEntity.ParentId,
                DMId = _selectedEntity.DmId,
                ParentId = ID,
                OverviewParentId = _parentId,
                IsViewMode = true
            };
            VMService.ModuleNavigationService.DocumentManager.NavigateAddEditFolderDialog(NavigationContext, param);
        }

        /// <summary>
        /// Builds a comment request from _selectedEntity and opens it with DocumentFileOpener. The
        /// busy count is released in finally even if opening throws, and nothing happens when
        /// _selectedEntity is null.
        /// </summary>
        private async Task ViewFileAsync()
        {
            if (_selectedEntity != null)
            {
                RaiseOnAddIsBusyCalled();
                AddIsBusy();
                var fileDetails = new DocumentManagerFileCommentRequest()
                {
                    EttId = _selectedEntity.EttId,
                    DmcId = _selectedEntity.DmcId,
                    FolderFileName = _selectedEntity.FolderFileName,
                    VersionNumber = _selectedEntity.VersionNumber,
                    FileType = _selectedEntity.FileType,
                    DmfId = _selectedEntity.DmfId
                };
                DocumentFileOpener fileOpener = new DocumentFileOpener(NavigationContext, fileDetails, _selectedEntity.IsControlledFolder);
                try
                {
                    await fileOpener.OpenDocumentViewer();
                }
                finally
                {
                    RemoveIsBusy();
                    RaiseOnRemoveIsBusyCalled();
                }
            }
        }

        private bool CanViewFile()
        {
            return IsSingleFileSelected() && VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED").Permission;
        }

        /// <summary>
        /// Enabled for one selected row of either kind; DoubleClick then decides what to do.
        /// </summary>
        private bool CanDoubleClick()
        {
            return IsSingleItemSelected();
        }

        /// <summary>
        /// A folder goes to OnFolderDoubleClicked. A file opens in the viewer only when the key
        /// that CanViewFile checks is granted; otherwise the double click does nothing.
        /// </summary>
        private void DoubleClick()
        {
            if (IsSingleFolderSelected())
            {
                RaiseOnFolderDoubleClicked(this.FirstOrDefault(i => i.IsSelected));
            }
            else if (IsSingleFileSelected() && VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED").Permission)
            {
                ViewFile();
            }
        }

        /// <summary>
        /// Opens the selected file in the viewer under its folder name.
        /// </summary>
        private void ViewFile()
        {
            CloseManageMenuButton();

            // Uses the first selected file row rather than _selectedEntity. It passes true to
            // ViewDocumentManagerFileAsync, where DownloadItems passes false, and the task is not
            // awaited.
            var selectedItem = this.FirstOrDefault(i => i.IsSelected && i.IsFile);
            if (selectedItem != null)
            {
                var documentFileOpener = new CloudDocumentFileOpener(NavigationContext, selectedItem.EttId, selectedItem.DmcId, selectedItem.IsControlledFolder);
                documentFileOpener.DmfId = selectedItem.DmfId;
                documentFileOpener.SetCustomFileName(selectedItem.FolderFileName);
                documentFileOpener.SelectedFileType = selectedItem.FileType;
                Task viewFile = documentFileOpener.ViewDocumentManagerFileAsync(true);
            }
        }

        /// <summary>
        /// Closes the manage drop-down once one of its actions is chosen.
        /// </summary>
        private void CloseManageMenuButton()
        {
            _isManageMenuButtonOpen = false;
            RaisePropertyChanged(() => IsManageMenuButtonOpen);
        }

        private bool IsSingleItemSelected()
        {
            return this.Count(i => i.IsSelected) == 1;
        }

        /// <summary>
        /// Example: three files and no folder give true, one file alone gives false, and two files
        /// with one folder give false.
        /// </summary>
        private bool OnlyMultipleFilesSelected()
        {
            return this.Count(i => i.IsSelected && !i.IsFile) < 1 && this.Count(i => i.IsSelected && i.IsFile) > 1;
        }

        private bool IsSingleFileSelected()
        {
            // Count == 1 is checked first, so FirstOrDefault never returns null on the right side;
            // with no selection the && short-circuits.
            return this.Count(i => i.IsSelected) == 1 && this.FirstOrDefault(i => i.IsSelected).IsFile;
        }

        private bool IsSingleFolderSelected()
        {
            return this.Count(i => i.IsSelected) == 1 && this.FirstOrDefault(i => i.IsSelected).IsFile == false;
        }
        /// <summary>
        /// Accepts a mixed selection as long as one file is selected; DownloadItems then ignores
        /// the folders.
        /// </summary>
        private bool CanDownloadItems()
        {
            return this.Any(i => i.IsSelected && i.IsFile) && VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission;
        }

        /// <summary>
        /// Exactly one selected file, and nothing else, downloads directly. Any other selection
        /// goes through the multiple downloader with only its file rows; for example, one file plus
        /// one folder takes that path with the single file.
        /// </summary>
        private void DownloadItems()
        {
            //download single selected item
            if (IsSingleFileSelected())
            {
                var selectedItem = this.FirstOrDefault(i => i.IsSelected && i.IsFile);

                var documentFileOpener = new CloudDocumentFileOpener(NavigationContext, selectedItem.EttId, selectedItem.DmcId, selectedItem.IsControlledFolder);
                documentFileOpener.SetCustomFileName(selectedItem.FolderFileName);
                documentFileOpener.SelectedFileType = selectedItem.FileType;
                // Not awaited. The false argument is what separates this call from the one in
                // ViewFile.
                Task downloadFile = documentFileOpener.ViewDocumentManagerFileAsync(false);
            }
            else //download multiple selected items
            {
                List<OfficeDocManDirectoryResponseViewModel> selectedFiles = (this.Where(i => i.IsSelected && i.IsFile)).ToList();

                // One file from a controlled folder is enough to set isOffline for the whole
                // batch.
                bool isOffline = this.Any(i => i.IsSelected && i.IsFile && i.IsControlledFolder);
                var selectedItems = new List<DocumentDownloaderDetail>();
                foreach (var item in selectedFiles)
                {
                    selectedItems.Add(new DocumentDownloaderDetail()
                    {
                        DmcId = item.DmcId,
                        DmfId = item.DmfId,
                        EttId = item.EttId,
                        FileName = item.FolderFileName,
                        FileType = item.FileType,
                    });
                }
                var documentFileDownloader = new MultipleDocumentFileDownloader(NavigationContext, selectedItems, isOffline);
                Task downloadFiles = documentFileDownloader.DownloadItemsAsync();
            }
        }

        private void RaiseOnFolderDoubleClicked(OfficeDocManDirectoryResponseViewModel item)
        {
            if (OnFolderDoubleClicked != null)
            {
                OnFolderDoubleClicked(item);
            }
        }

        /// <summary>
        /// Also requires the single selected file to be .docx, along with the key and the
        /// folder-role flag.
        /// </summary>
        private bool CanEditDocument()
        {
            return IsSingleFileSelected() && this.FirstOrDefault(i => i.IsSelected).FileType == ".docx" && VMService.ModuleService.GetSecurityKey("DocumentManager", "60E6E9A2-F1E9-48DD-BB91-9A6AFCD83B2A").Permission && _loggedInUserHasFolderSecurity;
        }

        /// <summary>
        /// Uses LastDraftEttId when DraftVersionAvailable is set, otherwise the file's EttId.
        /// Navigation happens only for .docx, so other file types do nothing here.
        /// </summary>
        private void EditDocument()
        {
            if (_selectedEntity != null && !string.IsNullOrWhiteSpace(_selectedEntity.FileType))
            {
                DocumentManagerParameter param = new DocumentManagerParameter()
                {
                    DMFId = _selectedEntity.DmfId,
                    ParentId = _parentId,
                    DMId = _selectedEntity.DmId,
                    EttId = _selectedEntity.DraftVersionAvailable ? _selectedEntity.LastDraftEttId : _selectedEntity.EttId,
                    FileType = _selectedEntity.FileType,
                    FileName = _selectedEntity.FolderFileName,
                    FolderName = _selectedFolderName,
                    CriticalityColorCode = _selectedEntity.VlkIdCriticalityColorCode,
                    Criticality = _selectedEntity.VlkIdStatus
                };

                if (_selectedEntity.FileType == ".docx")
                {
                    VMService.ModuleNavigationService.DocumentManager.NavigateToWordDocumentProcessingView(NavigationContext, param);
                }
            }
        }
        /// <summary>
        /// Passes when exactly one file is selected, its FileType equals the AUD file type key
        /// value or its FileStatus equals the Draft description, and the folder-role flag is set.
        /// </summary>
        private bool CanPublish()
        {
            OfficeDocManDirectoryResponseViewModel item = this.FirstOrDefault(i => i.IsSelected);
            return IsSingleFileSelected() && item != null && (item.FileType == EnumsHelper.GetKeyValue(DocumentFileType.AUD)|| item.FileStatus == EnumsHelper.GetDescription(DocumentManagerFileStatus.Draft)) && _loggedInUserHasFolderSecurity;
        }

        private void Publish()
        {
            // Returns early unless exactly one row, a file, is selected. With nothing selected,
            // Count != 1 is true, so FirstOrDefault is never dereferenced as null.
            if (this.Count(i => i.IsSelected) != 1 || !this.FirstOrDefault(i => i.IsSelected).IsFile)
                return;

            OfficeDocManDirectoryResponseViewModel item = this.FirstOrDefault(i => i.IsSelected);
            // DMCId and DmcId both receive the item's DmcId.
            DocumentManagerParameter param = new DocumentManagerParameter()
            {
                DMCId = item.DmcId,
                DMId = item.DmId,
                DMFId = item.DmfId,
                DmcId = item.DmcId,
                ParentId = _parentId,
                EttId = item.EttId,
                FileName = item.FolderFileName,
                FileVersionNumber = item.VersionNumber,
                Criticality = item.VlkIdStatus,
                CriticalityColorCode = item.VlkIdCriticalityColorCode
            };

            VMService.ModuleNavigationService.DocumentManager.NavigateToPublishFileDialog(NavigationContext, param);
        }

        /// <summary>
        /// Brackets the session lookup with the local busy count only, not the outside busy
        /// callbacks. A cancellation leaves _user null.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches role mappings only when the selected entity has a DmId; otherwise the list from
        /// an earlier call is kept and the check below runs on it. The resulting flag and roles are
        /// then copied onto SelectedEntity, so the row carries them too.
        /// </summary>
        private async Task GetFolderMappedRoles()
        {
            if (_selectedEntity != null && !string.IsNullOrWhiteSpace(_selectedEntity.DmId))
            {
                AddIsBusy();
                try
                {
                    ISSDocumentManagerAPI docManAPI = VMService.DataService.DocumentManagerAPI;
                    DocManFolderMappingRequest request = new DocManFolderMappingRequest() { FolderId = _selectedEntity.DmId };
                    _selectedItemFolderMappedRoles = await docManAPI.GetDocManFolderMappedRoles(request);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Runs after the fetch so the check sees the new mappings.
            _loggedInUserHasFolderSecurity = CheckLoggedInUserHasFolderSecurity();

            if (SelectedEntity != null)
            {
                SelectedEntity.MappedRoles = _selectedItemFolderMappedRoles;
                SelectedEntity.
                    LoggedInUserHasFolderSecurity = _loggedInUserHasFolderSecurity;
            }
        }

        private bool CheckLoggedInUserHasFolderSecurity()
        {
            // With no mapped roles, folder security defaults to allowed. When the folder has roles,
            // an unknown user or a user without roles is denied and otherwise a match is required.
            bool result = true;
            if (_selectedItemFolderMappedRoles != null && _selectedItemFolderMappedRoles.Any())
            {
                // Example: mapped identifiers A and B with user RoleIds B and C give true, and
                // user RoleId C alone gives false.
                IEnumerable<string> roleIds = _selectedItemFolderMappedRoles.Select(x => x.RoleIdentifier);
                result = false;
                if (_user != null && _user.Roles != null && _user.Roles.Any() && roleIds != null && roleIds.Any())
                {
                    result = _user.Roles.Any(x => roleIds.Contains(x.RoleId));
                }
            }
            return result;
        }

        #region "Dispose"
        /// <summary>
        /// Unregisters the RefreshPage handler first so later refresh messages no longer reach this
        /// collection. It then cleans up the selected entity and the last context menu, drops the
        /// cached commands and callbacks listed here, and finally calls the base Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID + "RefreshPage", OnPageRefresh);
            OnSelectionChanged = null;
            OnAddIsBusyCalled = null;
            OnRemoveIsBusyCalled = null;
            if (_selectedEntity != null)
            {
                _selectedEntity.Cleanup();
                _selectedEntity = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Cleanup();
                _contextMenu = null;
            }
            _addFileCommand = null;
            _editFileMetaCommand = null;
            _moveItemCommand = null;
            _deleteItemsCommand = null;
            _uploadNewVersionCommand = null;
            _viewFileCommand = null;
            _doubleClickCommand = null;
            _downloadItemsCommand = null;
            _createWordDocumentCommand = null;
            _publishCommand = null;
            _viewFolderCommand = null;
            OnFolderDoubleClicked = null;
            OnRefreshComplete = null;
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
